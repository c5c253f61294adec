/*
 * Holds a UcenikId, Zapisnik text and a Datum string for an update.
 */
namespace SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima
{
    public class AzurirajInformacijeRoditeljaRequestModel
    {
        public int UcenikId { get; set; }
        public string Zapisnik { get; set; }
        public string Datum { get; set; }
    }
}
