/*
 * Caches a row's four TextViews for PosljednjeAktivnostiAdapter. As a Java.Lang.Object, it can be
 * stored in View.Tag between recycles.
 */
using System;
using Android.Widget;
using Java.Lang;

namespace SISMobileAndroid.Adapters.Posljednje_aktivnosti
{
    public class PosljednjeAktivnostiViewHolder : Java.Lang.Object
    {
        public TextView Tag { get; set; }
        public TextView Ime { get; set; }
        public TextView Ucenik { get; set; }
        public TextView Datum { get; set; }
    }
}
