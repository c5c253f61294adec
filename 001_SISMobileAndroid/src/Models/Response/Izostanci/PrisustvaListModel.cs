/*
 * Three small property bags: PrisustvaListModel is one row with a computed surname-first PunoIme
 * and a list of UcenikPrisustvoCasuModel, while RazredModel and SlikaUcenikaModel each wrap a
 * single id.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci
{
    public class PrisustvaListModel
    {
        public int UcenikId { get; set; }
        public string EID { get; set; }
        public string Ime { get; set; }
        public string Prezime { get; set; }
        public string PunoIme => Prezime + " " + Ime;
        public string RazredOdjeljenje { get; set; }
        public int PolId { get; set; }
        public List<UcenikPrisustvoCasuModel> Casovi { get; set; }
    }
    public class RazredModel
    {
        public int RazredId { get; set; }
    }
    public class SlikaUcenikaModel
    {
        public int? SlikaId { get; set; }
    }
}
