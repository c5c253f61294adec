/*
 * Plain role-assignment data: a required VrstaUlogeId plus Ucenici ids and three nullable ids that
 * stay null when not set.
 */
using System.Collections.Generic;


namespace Altatec.Web.Models.Request.KorisnikModule.Korisnik.Korisnik
{
   public class DodavanjeUlogeKorisnika
    {
        public int VrstaUlogeId { get; set; }
        /// <summary>
        /// Stays null, not an empty list, unless a caller assigns it.
        /// </summary>
        public List<int> Ucenici { get; set; }
        public int? SkolaId { get; set; }
        public int? OsobaId { get; set; }
        public int? GrupaSkoleId { get; set; }
    }
}
