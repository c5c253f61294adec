using System;

namespace SISMobileAndroid.Models.Response
{
    /// <summary>
    /// A code list entry (a school, a grade type, an absence reason). Also the SQLite table of the
    /// chosen school.
    /// </summary>
    public class SifarnikModel
    {
        public int Id { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public bool Aktivan { get; set; }
        public string Data { get; set; }
        public DateTime? DatumIzmjene { get; set; }
        public bool Default { get; set; }
        public string Grupa { get; set; }
        public bool IsDeleted { get; set; }
        public string Nastavnik { get; set; }
        public int? Poredak { get; set; }
        public int? PredmetId { get; set; }
        public int? ProstorijaGrupaId { get; set; }
        public bool Prvi { get; set; }
        public int? RoditeljReferenca { get; set; }
        public int? SkolaId { get; set; }
        public int? TipOcjeneId { get; set; }
    }
}
