/*
 * Plain property bags with no behaviour. ItemsPage and IzostanciModel each wrap a list of
 * IzostanciUcenika rows. Izostanci and IzostanakTagModel stand alone, and Izostanci ties several
 * ids to a StatusIzostanka enum value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SISMobileAndroid.Constants;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci
{
    public class ItemsPage
    {
        public List<IzostanciUcenika> Items { get; set; }
    }
    public class IzostanciUcenika
    {
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        public string StatusIzostanka { get; set; }
        public DateTime DatumIzostanka { get; set; }
        public string Komentar { get; set; }
        public string KomentarObrade { get; set; }
        public string Nastavnik { get; set; }
    }
    public class IzostanakTagModel
    {
        public string Text { get; set; }
        public int Boja { get; set; }
    }
    public class Izostanci
    {
        public int Id { get; set; }
        public int CasId { get; set; }
        public int UcenikId { get; set; }
        public int? RazlogIzostankaId { get; set; }
        public string Komentar { get; set; }
        public DateTime Datum { get; set; }
        public StatusIzostanka StatusIzostanka { get; set; }
    }
    public class IzostanciModel
    {
        /// <summary>
        /// A public field rather than a property, unlike every other Items in this file, so
        /// anything that reflects only over properties will skip it.
        /// </summary>
        public List<IzostanciUcenika> Items;
    }
}
