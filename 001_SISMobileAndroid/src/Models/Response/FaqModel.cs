/*
 * Plain response shapes: FaqModel wraps a list of FAQListModelItem groups, and each group nests
 * its own list of FAQPitanje entries.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response
{
    public class FaqModel
    {
        public List<FAQListModelItem> Items { get; set; }
    }

    public class FAQListModelItem
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public int Poredak { get; set; }
        /// <summary>
        /// No initializer, so Pitanja stays null until it is assigned.
        /// </summary>
        public List<FAQPitanje> Pitanja { get; set; }
        public bool Otvoren { get; set; }
    }
    public class FAQPitanje
    {
        public int Id { get; set; }
        public string Pitanje { get; set; }
        public string Odgovor { get; set; }
        public int Poredak { get; set; }
    }
}
