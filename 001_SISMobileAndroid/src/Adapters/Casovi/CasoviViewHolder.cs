/*
 * Caches a row's three text views. It derives from Java.Lang.Object because a view's Tag can hold
 * only Java objects.
 */
using Android.Widget;
using Java.Lang;
using System;

namespace SISMobileAndroid.Adapters.Casovi
{
    public class CasoviViewHolder : Java.Lang.Object
    {
        public TextView Vrijeme { get; set; }
        public TextView Odjeljenje { get; set; }
        public TextView Predmet { get; set; }
    }
}
