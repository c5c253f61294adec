/*
 * IzostanciRazredaListModel holds a SkolaId and a list of rows, each nesting a
 * VladanjeUcenikaModel and a list of UcenikPrisustvoCasuModel entries.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci.Nastavnik
{
    public class IzostanciRazredaListModel
    {
		public int SkolaId { get; set; }
        public List<IzostanciRazredaListModelItem> Items { get; set; }
    }
    public class IzostanciRazredaListModelItem
    {
        public int UcenikId { get; set; }
        public string EID { get; set; }
        public string Ime { get; set; }
        public string Prezime { get; set; }
        /// <summary>
        /// Computed on each read, surname first: Prezime "A" and Ime "B" give "A B". A null part
        /// counts as empty, so a null Prezime gives " B".
        /// </summary>
        public string PunoIme => Prezime + " " + Ime;
        public string RazredOdjeljenje { get; set; }
        public int PolId { get; set; }
        public VladanjeUcenikaModel Vladanje { get; set; }
        public Int32 UkupnoOpravdanih { get; set; }
        public Int32 UkupnoNeopravdanih { get; set; }

        public List<UcenikPrisustvoCasuModel> Casovi { get; set; }
    }
}
