/*
 * Holds a DatumPrijave timestamp with KorisnickoIme, Lozinka and Token strings, and no attribute
 * marks a key.
 */
using System;

namespace SISMobileAndroid.Models.SQLite
{
    public class KorisnikOffline
    {
        public DateTime DatumPrijave { get; set; }
        public string KorisnickoIme { get; set; }
        public string Lozinka { get; set; }
        public string Token { get; set; }
    }
}
