/*
 * Like the update model, but also carries RazredId next to UcenikId, Zapisnik and a Datum string.
 */
namespace SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima
{
    public class KreirajInformacijeRoditeljaRequestModel
    {
        public int UcenikId { get; set; }
        public int RazredId { get; set; }
        public string Zapisnik { get; set; }
        public string Datum { get; set; }
    }
}
