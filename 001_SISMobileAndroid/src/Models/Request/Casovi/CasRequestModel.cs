/*
 * Carries the filter for a lesson request: three nullable ids, a DatumRequesta kept as a string,
 * and a required CasId.
 */
namespace SISMobileAndroid.Models.Request.Casovi
{
    public class CasRequestModel
    {
        public int? RazredId { get; set; }
        public int? PredmetId { get; set; }
        public int? SvrhaPredmetaId { get; set; }
        public string DatumRequesta { get; set; }
        public int CasId { get; set; }
    }
}
