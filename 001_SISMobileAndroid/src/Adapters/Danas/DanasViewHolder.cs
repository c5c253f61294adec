/*
 * Holds a row's Vrijeme and Predmet TextViews. Deriving from Java.Lang.Object lets it be stored in
 * View.Tag.
 */
using System;
using Android.Widget;
using Java.Lang;

namespace SISMobileAndroid.Adapters.Danas
{
    public class DanasViewHolder : Java.Lang.Object
    {
        public TextView Vrijeme { get; set; }
        public TextView Predmet { get; set; }
    }
}
