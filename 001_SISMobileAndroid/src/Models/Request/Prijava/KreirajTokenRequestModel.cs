/*
 * Carries Lozinka and UlogaId; under Newtonsoft.Json the attributes write them as lozinka and
 * ulogaId.
 */
namespace SISMobileAndroid.Models.Request.Prijava
{
    public class KreirajTokenRequestModel
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "lozinka")]
        public string Lozinka { get; set; }

        [Newtonsoft.Json.JsonProperty(PropertyName = "ulogaId")]
        public int UlogaId { get; set; }
    }
}
