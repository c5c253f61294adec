/*
 * Plain request data for creating a user, combining string fields with a list of
 * DodavanjeUlogeKorisnika entries so one request can carry several role assignments.
 */
using Altatec.Web.Models.Request.KorisnikModule.Korisnik.Korisnik;
using System.Collections.Generic;



namespace Altatec.Web.Models.Request.SISMobile
{
    public class KreirajKorisnikaRoditeljRequestModel
    {
        public string KorisnickoIme { get; set; }
        public string Email { get; set; }
        public string PunoIme { get; set; }
        public string Lozinka { get; set; }
        /// <summary>
        /// Nothing here compares this with Lozinka.
        /// </summary>
        public string PonovljenaLozinka { get; set; }
        public string Siskod { get; set; }
        public string EID { get; set; }
        public string BrojMobitela { get; set; }
        /// <summary>
        /// Null unless assigned.
        /// </summary>
        public List<DodavanjeUlogeKorisnika> Uloge { get; set; }

    }
}
