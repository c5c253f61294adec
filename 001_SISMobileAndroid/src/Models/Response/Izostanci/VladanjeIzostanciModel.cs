/*
 * A property bag whose counts BrojOpravdanih and BrojNeopravdanih are stored values, not computed
 * from Items.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci
{
    public class VladanjeIzostanciModel
    {
        public int Id { get; set; }
        public string ImePrezime { get; set; }
        public string KorisnickoIme { get; set; }
        public int? SlikaId { get; set; }
        public string UcenikOdjeljenjeNaziv { get; set; }
        public int VladanjeId { get; set; }
        public string Vladanje { get; set; }
        public int BrojOpravdanih { get; set; }
        public int BrojNeopravdanih { get; set; }
        public string Komentar { get; set; }
        /// <summary>
        /// Two levels of lists: each ItemsPage in turn wraps its own list of IzostanciUcenika.
        /// </summary>
        public List<ItemsPage> Items { get; set; }
    }
}
