/*
 * PravoAkcijaListModel wraps an ICollection of PravoAkcijaListModelItem. Each item has an id,
 * Naziv, Opis and Sifra, plus a Dozvoljeno flag that is false until set.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class PravoAkcijaListModel
    {
        public ICollection<PravoAkcijaListModelItem> Items { get; set; }
    }
    public class PravoAkcijaListModelItem
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public string Opis { get; set; }
        public bool Dozvoljeno { get; set; }
        public string Sifra { get; set; }
    }
}
