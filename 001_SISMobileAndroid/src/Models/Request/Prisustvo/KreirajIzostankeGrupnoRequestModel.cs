/*
 * Models one group attendance entry as a tree. The request holds class, subject and Smjer ids, a
 * DateTime, a Casovi array and a SvrhaPredmetaId. It then holds one UcenikIzostanak per UcenikId,
 * and each of those lists UcenikIzostanakCas entries keyed by CasId, each with a StatusPrisustva
 * and a Komentar.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Request.Prisustvo
{
    public class KreirajIzostankeGrupnoRequestModel
    {
        public int RazredId { get; set; }
        public int PredmetId { get; set; }
        public int SmjerId { get; set; }
        /// <summary>
        /// Nullable, so a request with no group sends null rather than 0.
        /// </summary>
        public int? GrupaId { get; set; }
        public DateTime Datum { get; set; }
        public int[] Casovi { get; set; }
        public List<UcenikIzostanak> UcenikIzostanci { get; set; }
        public int SvrhaPredmetaId { get; set; }
    }

    public class UcenikIzostanak
    {
        public string PunoIme { get; set; }
        public int UcenikId { get; set; }
        public List<UcenikIzostanakCas> Izostanci { get; set; }
    }

    /// <summary>
    /// Only VrijemeOd is kept out of JSON; CasId, Komentar and StatusPrisustva are all serialized.
    /// </summary>
    public class UcenikIzostanakCas
    {
        public int CasId { get; set; }
        public string Komentar { get; set; }
        public Constants.StatusPrisustva StatusPrisustva { get; set; }
        /// <summary>
        /// The lesson's start, shown beside its toggles; not sent with the request.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string VrijemeOd { get; set; }
    }
}
