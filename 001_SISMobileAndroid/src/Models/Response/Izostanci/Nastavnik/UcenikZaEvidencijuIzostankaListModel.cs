/*
 * UcenikZaEvidencijuIzostankaListModel wraps rows that each carry a list of
 * UcenikPrisustvoCasuModel, and VrstaVladanjaListModel wraps VrstaVladanjaModel items.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci.Nastavnik
{
    public class UcenikZaEvidencijuIzostankaListModel
    {
        public string RazredOdjeljenje { get; set; }

        public List<UcenikZaEvidencijuIzostankaModelItem> Items { get; set; }
    }
    public class UcenikZaEvidencijuIzostankaModelItem
    {
        public int UcenikId { get; set; }
        public string EID { get; set; }
        public string Ime { get; set; }
        public string Prezime { get; set; }
        public string PunoIme => Prezime + " " + Ime;
        public int PolId { get; set; }
        /// <summary>
        /// A plain string here, whereas IzostanciRazredaListModelItem holds a full
        /// VladanjeUcenikaModel.
        /// </summary>
        public string Vladanje { get; set; }
        public List<UcenikPrisustvoCasuModel> Casovi { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from an id of 0.
        /// </summary>
        public int? SlikaId { get; set; }
    }
    public class VrstaVladanjaListModel
    {
        public List<VrstaVladanjaModel> Items { get; set; }
    }
}
