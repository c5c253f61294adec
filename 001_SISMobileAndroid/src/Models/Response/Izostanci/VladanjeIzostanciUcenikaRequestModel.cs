/*
 * Carries two ids, UcenikId and SkolaId, both 0 until set.
 */
namespace SISMobileAndroid.Models.Response.Izostanci
{
    public class VladanjeIzostanciUcenikaRequestModel
    {
        public int UcenikId { get; set; }
        public int SkolaId { get; set; }
    }
}
