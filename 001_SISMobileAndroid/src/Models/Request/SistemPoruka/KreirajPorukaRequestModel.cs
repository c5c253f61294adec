/*
 * Pairs Sadrzaj text with a KomunikacijskiKanalId, nothing else.
 */
namespace SISMobileAndroid.Models.Request.SistemPoruka
{
    public class KreirajPorukaRequestModel
    {
        public int KomunikacijskiKanalId { get; set; }
        public string Sadrzaj { get; set; }
    }
}
