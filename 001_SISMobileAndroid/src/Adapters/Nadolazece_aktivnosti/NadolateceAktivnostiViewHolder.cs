/*
 * Caches the six text views of an upcoming-activity row, so the adapter can refill a recycled row
 * without looking them up again.
 */
using Android.Widget;
using Java.Lang;


namespace SISMobileAndroid.Adapters.Nadolazece_aktivnosti
{
    public class NadolateceAktivnostiViewHolder : Object
    {
        public TextView Mjesec { get; set; }
        public TextView Dan { get; set; }
        public TextView Vrijeme { get; set; }
        public TextView Naslov { get; set; }
        public TextView Vrsta { get; set; }
        public TextView Mjesto { get; set; }
    }
}
