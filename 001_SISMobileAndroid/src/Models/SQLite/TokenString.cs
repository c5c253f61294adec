/*
 * Holds Token, Uloga and KorisnikJson as plain strings, with no SQLite attributes.
 */
namespace SISMobileAndroid.Models.SQLite
{
    public class TokenString
    {
        public string Token { get; set; }
        public string Uloga { get; set; }
        public string KorisnikJson { get; set; }
    }
}
