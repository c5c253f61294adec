/*
 * A FilterLista wrapper whose items each carry an Id, an ImeIPrezime string and a list of
 * UpisSkolaListModelItem records from the UpisSkola namespace.
 */
using SISMobileAndroid.Models.Response.UpisSkola;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Ucenici
{
    public class UceniciRoditeljaListModel
    {
        public List<UceniciRoditeljaListModelItem> FilterLista { get; set; }
    }

    public class UceniciRoditeljaListModelItem
    {
        public int Id { get; set; }
        public string ImeIPrezime { get; set; }
        public List<UpisSkolaListModelItem> Skole { get; set; }
    }
}
