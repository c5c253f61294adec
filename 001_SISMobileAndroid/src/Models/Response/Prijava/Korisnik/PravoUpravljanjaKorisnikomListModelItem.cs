/*
 * An id, an Uloga string and a list of PotrebneDodatneInformacije strings. The list is null until
 * assigned.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class PravoUpravljanjaKorisnikomListModelItem
    {
        public int Id { get; set; }
        public string Uloga { get; set; }
        public List<string> PotrebneDodatneInformacije { get; set; }
    }
}
