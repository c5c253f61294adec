/*
 * A list of NotifikacijeListModelItem entries alongside a separate Neotvorenih count.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Notifikacije
{
    public class NotifikacijeListModel
    {
        public List<NotifikacijeListModelItem> Items { get; set; }
        /// <summary>
        /// A stored value, not computed from the Otvorena flags in Items, so the two can disagree.
        /// </summary>
        public Int32 Neotvorenih { get; set; }
    }
    public class NotifikacijeListModelItem
    {
        public DateTime? DatumKreiranja { get; set; }
        public DateTime? DatumIzmjene { get; set; }
        public string Poruka { get; set; }
        public bool Otvorena { get; set; }
        public int NotifikacijaId { get; set; }
    }
}
