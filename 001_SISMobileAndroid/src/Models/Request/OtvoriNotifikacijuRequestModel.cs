/*
 * Wraps a single NotifikacijaId, the only value this request carries.
 */
namespace SISMobileAndroid.Models.Request
{
    public class OtvoriNotifikacijuRequestModel
    {
        public int NotifikacijaId { get; set; }
    }
}
