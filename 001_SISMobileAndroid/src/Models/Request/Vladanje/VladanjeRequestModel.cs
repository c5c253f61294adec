/*
 * Holds UcenikId, RazredId and VrstaVladanjaId with a Komentar and a Datum string; none of the ids
 * is nullable.
 */
namespace SISMobileAndroid.Models.Request.Vladanje
{
    public class VladanjeRequestModel
    {
        public int UcenikId { get; set; }
        public int RazredId { get; set; }
        public int VrstaVladanjaId { get; set; }
        public string Komentar { get; set; }
        public string Datum { get; set; }
    }
}
