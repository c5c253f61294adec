/*
 * Caches the text views of one grade row, so the adapter can refill a recycled row without
 * searching the layout again.
 */
using Android.Widget;
using Java.Lang;

namespace SISMobileAndroid.Adapters.Ocjene.Ocjene_predmeta
{
    internal class OcjenePredmetaViewHolder : Object
    {
        public TextView Ocjena { get; set; }
        public TextView Opis { get; set; }
        public TextView Datum { get; set; }
        public TextView Komentar { get; set; }
        public TextView OpisnaOcjena { get; set; }
        public TextView ModulOcjene { get; set; }
    }
}
