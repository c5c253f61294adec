/*
 * Response shapes for one kind of record: a list wrapper, a list item and a fuller model. The item
 * and the model share most fields, including the StatusRoditeljskog enum from
 * SISMobileAndroid.Constants. Only the item has SkolaId, and only the model adds the string fields
 * SatOd, MinutaOd, SatDo and MinutaDo plus a list of RoditeljskiUcenikPrisustvoModel entries.
 */
using SISMobileAndroid.Constants;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima
{
    public class RoditeljskiSastanakListModel
    {
        public List<RoditeljskiSastanakListModelItem> Items { get; set; }
    }

    public class RoditeljskiSastanakListModelItem
    {
        public int Id { get; set; }
        public string Priprema { get; set; }
        public string Zapisnik { get; set; }
        public DateTime DatumVrijemeOdrzavanja { get; set; }
        public StatusRoditeljskog StatusRoditeljskog { get; set; }
        public int DogadjajId { get; set; }
        public int RazredId { get; set; }
        public int? SkolaId { get; set; }
        /// <summary>
        /// VrijemeOd and VrijemeDo are nullable TimeSpans, held beside the full DateTime
        /// DatumVrijemeOdrzavanja.
        /// </summary>
        public TimeSpan? VrijemeOd { get; set; }
        public TimeSpan? VrijemeDo { get; set; }
        public string Mjesto { get; set; }
        public string Naziv { get; set; }
    }

    public class RoditeljskiSastanakModel
    {
        public int Id { get; set; }
        public string Priprema { get; set; }
        public string Zapisnik { get; set; }
        public DateTime DatumVrijemeOdrzavanja { get; set; }
        public StatusRoditeljskog StatusRoditeljskog { get; set; }
        public int DogadjajId { get; set; }
        public int RazredId { get; set; }
        public TimeSpan? VrijemeOd { get; set; }
        public TimeSpan? VrijemeDo { get; set; }
        public string Mjesto { get; set; }
        public string Naziv { get; set; }
        /// <summary>
        /// SatOd, MinutaOd, SatDo and MinutaDo are plain strings beside the TimeSpan? VrijemeOd and
        /// VrijemeDo, and nothing in this class keeps the two forms in step.
        /// </summary>
        public string SatOd { get; set; }
        public string MinutaOd { get; set; }
        public string SatDo { get; set; }
        public string MinutaDo { get; set; }
        public List<RoditeljskiUcenikPrisustvoModel> OdabraniUcenici { get; set; }
    }

    public class RoditeljskiUcenikPrisustvoModel
    {
        public int Id { get; set; }
        public string ImeIPrezime { get; set; }
        /// <summary>
        /// SlikaId is nullable, so an entry may carry no id.
        /// </summary>
        public int? SlikaId { get; set; }
    }
}
