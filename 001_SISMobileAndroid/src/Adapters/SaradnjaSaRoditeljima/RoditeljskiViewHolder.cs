/*
 * Holds one row's views for reuse through the row's Tag: a name, a status, a date and time, a
 * location, and an edit image button.
 */
using System;
using Java.Lang;
using Android.Widget;

namespace SISMobileAndroid.Adapters.SaradnjaSaRoditeljima
{
    public class RoditeljskiViewHolder : Java.Lang.Object
    {
        public TextView Naziv { get; set; }
        public TextView Status { get; set; }
        public TextView DatumVrijeme { get; set; }
        public TextView Lokacija { get; set; }
        public ImageButton IzmjenaBtn { get; set; }
    }
}
