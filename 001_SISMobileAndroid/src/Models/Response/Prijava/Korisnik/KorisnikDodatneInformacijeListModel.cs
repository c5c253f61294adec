/*
 * A collection of KorisnikDodatneInformacijeListModelItem entries. Each pairs a KorisnickoIme and
 * an int Vrijednost with a KorisnikTipDodatneInformacijeModel describing its type.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class KorisnikDodatneInformacijeListModel
    {
        /// <summary>
        /// Declared as ICollection, so any collection type can be assigned, but callers cannot
        /// index into it without a cast or LINQ.
        /// </summary>
        public ICollection<KorisnikDodatneInformacijeListModelItem> Items { get; set; }
    }

    public class KorisnikDodatneInformacijeListModelItem
    {
        public string KorisnickoIme { get; set; }
        public KorisnikTipDodatneInformacijeModel TipDodatneInformacije { get; set; }
        public int Vrijednost { get; set; }

    }

    public class KorisnikTipDodatneInformacijeModel
    {
        public int Id { get; set; }
        public string Sifra { get; set; }
        public string Opis { get; set; }
        public string Naziv { get; set; }
        public int Poredak { get; set; }
        public bool Onemogucen { get; set; }
    }
}
