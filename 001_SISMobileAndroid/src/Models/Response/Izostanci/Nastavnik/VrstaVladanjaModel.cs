/*
 * Describes one VrstaVladanja option for a SkolaId: Naziv and NazivOcjena text, an Ocjena with a
 * MaxOcjena, and an Onemogucena flag.
 */
namespace SISMobileAndroid.Models.Response.Izostanci.Nastavnik
{
    public class VrstaVladanjaModel
    {
        public int Id { get; set; }
        public int MaxOcjena { get; set; }
        public string Naziv { get; set; }
        public string NazivOcjena { get; set; }
        public int Ocjena { get; set; }
        public bool Onemogucena { get; set; }
        public int SkolaId { get; set; }
    }
}
