/*
 * Items plus an integer Total that is held separately, so Total need not equal Items.Count.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.SistemPoruka
{
    public class PorukaListModel
    {
        public List<PorukaListModelItem> Items { get; set; }
        public int Total { get; set; }

    }

    public class PorukaListModelItem
    {
        public int Id { get; set; }
        public int KomunikacijskiKanalId { get; set; }
        /// <summary>
        /// Embeds the whole KorisnikSistemaPorukaListModelItem rather than an id.
        /// </summary>
        public KorisnikSistemaPorukaListModelItem Korisnik { get; set; }
        public int? SlikaId { get; set; }
        public string Sadrzaj { get; set; }
        public DateTime Vrijeme { get; set; }
        /// <summary>
        /// Vrijeme and Dan are both full DateTime values, and this class does not cut Dan down to a
        /// date.
        /// </summary>
        public DateTime Dan { get; set; }
        public bool Odgovor { get; set; }
    }
}
