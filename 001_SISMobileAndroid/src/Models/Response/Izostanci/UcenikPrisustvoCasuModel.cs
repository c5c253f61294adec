/*
 * A single flat property bag with no behaviour, holding a StatusPrisustva value next to a
 * StatusIzostanka value and the fields that go with them.
 */
using Newtonsoft.Json;
using SISMobileAndroid.Constants;
using System;

namespace SISMobileAndroid.Models.Response.Izostanci
{
    public class UcenikPrisustvoCasuModel
    {
        public int UcenikId { get; set; }
        public int UcenikSlikaId { get; set; }
        public int CasId { get; set; }
        public int? CasGodine { get; set; }
        public string VrijemeOd { get; set; }
        public bool OnemogucenaIzmjena { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from every enum member. StatusIzostanka below is not
        /// nullable and reads as the enum's default value when it is never set.
        /// </summary>
        public StatusPrisustva? StatusPrisustva { get; set; }
        public int? RazlogIzostankaId { get; set; }
        public string RazlogIzostanka { get; set; }
        public string Komentar { get; set; }
        public string Predmet { get; set; }
        public DateTime DatumIzostanka { get; set; }
        public string KomentarObrade { get; set; }
        public StatusIzostanka StatusIzostanka { get; set; }
        public int? IzostanakId { get; set; }
    }
}
