/*
 * Caches a subject row's name, its three badge letters, its final-grade view and the LinearLayout
 * that the adapter refills with grade chips.
 */
using Android.Widget;
using Java.Lang;
using System;

namespace SISMobileAndroid.Adapters.Ocjene
{
    class OcjeneViewHolder : Java.Lang.Object
    {
        public TextView Slovo1 { get; set; }
        public TextView Slovo2 { get; set; }
        public TextView Slovo3 { get; set; }
        public TextView Predmet { get; set; }
        public TextView Zakljucna { get; set; }
        public LinearLayout ListaOcjena { get; set; }
    }
}
