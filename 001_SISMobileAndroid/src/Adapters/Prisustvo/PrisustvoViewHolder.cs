/*
 * Holds the three text views of one row, kept in the row's Tag: NazivPredmeta, StatusIzostanka and
 * DatumIzostanka.
 */
using System;
using Java.Lang;
using Android.Widget;

namespace SISMobileAndroid.Adapters.Prisustvo
{
    public class PrisustvoViewHolder:Java.Lang.Object
    {
        public TextView NazivPredmeta { get; set; }
        public TextView StatusIzostanka { get; set; }
        public TextView DatumIzostanka { get; set; }
    }
}
