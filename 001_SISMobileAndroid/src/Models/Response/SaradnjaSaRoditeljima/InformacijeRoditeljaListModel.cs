/*
 * Three nested response shapes: the list model wraps items, and each item carries ImeIPrezime, a
 * nullable PolId, RazredOdjeljenje and its own list of InformacijeRoditeljaModel entries.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima
{
    public class InformacijeRoditeljaListModel
    {
        public List<InformacijeRoditeljaListModelItem> Items { get; set; }
    }

    public class InformacijeRoditeljaListModelItem
    {
        public int Id { get; set; }
        public string ImeIPrezime { get; set; }
        public int? PolId { get; set; }
        public string RazredOdjeljenje { get; set; }
        public List<InformacijeRoditeljaModel> InformacijeRoditelja { get; set; }
    }

    public class InformacijeRoditeljaModel
    {
        public int Id { get; set; }
        public int UcenikId { get; set; }
        public string Zapisnik { get; set; }
        public int PolugodisteId { get; set; }
        /// <summary>
        /// Non-nullable, so Datum is DateTime.MinValue until it is set.
        /// </summary>
        public DateTime Datum { get; set; }
    }
}
