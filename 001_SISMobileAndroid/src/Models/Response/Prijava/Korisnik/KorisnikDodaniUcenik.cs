/*
 * Holds Id, Eid and PunoIme, with PunoIme stored as given rather than joined from parts.
 */
namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class KorisnikDodaniUcenik
    {
        public int Id { get; set; }
        public string Eid { get; set; }
        public string PunoIme { get; set; }
    }
}
