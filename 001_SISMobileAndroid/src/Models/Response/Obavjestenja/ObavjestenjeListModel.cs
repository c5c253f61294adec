/*
 * ObavjestenjeListModel wraps a list of ObavjestenjeListModelItem, each a flat record with an id,
 * text fields and time values.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Obavjestenja
{
    public class ObavjestenjeListModel
    {
        public List<ObavjestenjeListModelItem> Items { get; set; }
    }
    public class ObavjestenjeListModelItem
    {
        public int Id { get; set; }
        public string KorisnickoIme { get; set; }
        public string Naziv { get; set; }
        public string Sadrzaj { get; set; }
        public DateTime VrijemeObjavljivanja { get; set; }
        /// <summary>
        /// Nullable, unlike VrijemeObjavljivanja, so null stays distinct from any real time.
        /// </summary>
        public DateTime? VrijemeIsteka { get; set; }
        public int? SkolaId { get; set; }
        public List<int> OdabraneUloge { get; set; }
    }
}
