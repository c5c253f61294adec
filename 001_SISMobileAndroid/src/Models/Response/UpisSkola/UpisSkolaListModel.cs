/*
 * A list wrapper and its item. Each item links SkolaId and UcenikId with their display strings, a
 * required DatumOd, an optional DatumDo and a StatusUpisaSkole enum value.
 */
using SISMobileAndroid.Constants;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.UpisSkola
{
    public class UpisSkolaListModel
    {
        public List<UpisSkolaListModelItem> Items { get; set; }
    }
    public class UpisSkolaListModelItem
    {
        public int Id { get; set; }
        public int SkolaId { get; set; }
        public string SkolaNaziv { get; set; }
        public int UcenikId { get; set; }
        public string UcenikNaziv { get; set; }
        public DateTime DatumOd { get; set; }
        /// <summary>
        /// Nullable, unlike DatumOd, so an item may have no DatumDo.
        /// </summary>
        public DateTime? DatumDo { get; set; }
        public StatusUpisaSkole Status { get; set; }
    }
}
