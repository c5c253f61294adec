/*
 * Holds one grade entry: ids for student, subject, SvrhaPredmeta, semester and
 * VrstaOcjeneUDnevniku, a numeric Ocjena beside a text OpisnaOcjena, the DaLiOpisnaOcjena and
 * PocetnaProvjera flags, and a Datum string.
 */
namespace SISMobileAndroid.Models.Request.Ocjene
{
    public class KreirajOcjenuUDnevnikuRequestModel
    {
        public int UcenikId { get; set; }
        public int PredmetId { get; set; }
        public int SvrhaPredmetaId { get; set; }
        public int SemestarId { get; set; }
        public int Ocjena { get; set; }
        public string Komentar { get; set; }
        public string OpisnaOcjena { get; set; }
        public string Datum { get; set; }
        public int VrstaOcjeneUDnevnikuId { get; set; }
        public bool DaLiOpisnaOcjena { get; set; }
        public bool PocetnaProvjera { get; set; }
        /// <summary>
        /// Nullable, unlike the other ids, which go out as 0 when never set.
        /// </summary>
        public int? PredmetSemestraModulId { get; set; }
    }
}
