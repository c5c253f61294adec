/*
 * A FilterLista wrapper over items that each carry only an Id and an ImeIPrezime string.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Ucenici.Razrednik
{
    public class UcenikRazredaListModel
    {
        public List<UcenikRazredaListModelItem> FilterLista { get; set; }
    }
    public class UcenikRazredaListModelItem
    {
        public int Id { get; set; }
        public string ImeIPrezime { get; set; }
    }
}
