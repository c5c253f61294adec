/*
 * Holds a notice row's title and date views, and is stored in the row's Tag.
 */
using Android.Widget;
using Java.Lang;
using System;

namespace SISMobileAndroid.Adapters.Obavjestenja
{
    class ObavjestenjaViewHolder : Java.Lang.Object
    {
        public TextView Naziv { get; set; }
        public TextView Datum { get; set; }
    }
}
