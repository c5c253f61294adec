/*
 * Two property bags that hold a login token and the user who owns it; TokenModel points to its
 * owner through Vlasnik, and neither class computes anything.
 */
using System;
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    /// <summary>
    /// The token the server issues at login; Id is the token sent as X-Auth-Token.
    /// </summary>
    public class TokenModel
    {
        public string Id { get; set; }
        /// <summary>
        /// These DateTime values are not nullable, so one that is never set stays
        /// DateTime.MinValue, not null.
        /// </summary>
        public DateTime DatumKreiranja { get; set; }
        public DateTime DatumIsteka { get; set; }
        public string PosljednjiIp { get; set; }
        public string PosljedniKlijent { get; set; }
        public DateTime DatumZadnjeAkcije { get; set; }
        public TokenTip Tip { get; set; }
        public int UlogaId { get; set; }
        public string Uloga { get; set; }
        public string FrontendModul { get; set; }
        public string FrontendModulNaslov { get; set; }
        /// <summary>
        /// Null until something assigns it; nothing in this class creates the owner.
        /// </summary>
        public KorisnikTokenModel Vlasnik { get; set; }
    }

    /// <summary>
    /// The user who owns a token.
    /// </summary>
    public class KorisnikTokenModel
    {
        public int Id { get; set; }
        public string KorisnickoIme { get; set; }
        public string Email { get; set; }
        public int TrenutnaUlogaId { get; set; }
        public string PunoIme { get; set; }
        /// <summary>
        /// Nullable, unlike the token's dates, so an unset value here is null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? DatumKreiranja { get; set; }
        public bool Onemogucen { get; set; }
        public int? SlikaProfilaDokumentId { get; set; }
        public int? Jezik { get; set; }
        public bool SkolaRetroaktivniUnosOcjena { get; set; }
    }
}
