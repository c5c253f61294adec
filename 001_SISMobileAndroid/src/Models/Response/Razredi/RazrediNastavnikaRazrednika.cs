/*
 * Holds two lists of the same RazredNastavnika record type, so both lists share one shape; each
 * record pairs integer ids with display strings, and GrupaId and AktivnoPolugodisteId are
 * nullable.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Razredi
{
    public class RazrediNastavnikaRazrednika
    {
        public List<RazredNastavnika> RazrediNastavnika { get; set; }
        public List<RazredNastavnika> RazrediRazrednika { get; set; }
    }

    public class RazredNastavnika
    {
        public int Id { get; set; }
        public string RazredOdjeljenje { get; set; }
        public int? AktivnoPolugodisteId { get; set; }
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        /// <summary>
        /// An array of nullable ints, kept alongside the Smjerovi list of SifarnikModel.
        /// </summary>
        public int?[] SmjerId { get; set; }
        public List<SifarnikModel> Smjerovi { get; set; }
        public int SvrhaPredmetaId { get; set; }
        public string SvrhaPredmeta { get; set; }
        public string Razrednik { get; set; }
        public int? GrupaId { get; set; }
        public string Grupa { get; set; }
    }
}
