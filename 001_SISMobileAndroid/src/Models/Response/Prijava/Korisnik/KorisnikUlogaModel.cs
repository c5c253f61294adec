/*
 * Three nullable ids, each null when not set, plus a list of KorisnikDodaniUcenik and a VrstaUloge
 * record of type PravoUpravljanjaKorisnikomListModelItem.
 */
using System.Collections.Generic;
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class KorisnikUlogaModel
    {
        public int? SkolaId { get; set; }
        public int? OsobaId { get; set; }
        public int? GrupaSkoleId { get; set; }
        public List<KorisnikDodaniUcenik> DodaniUcenici { get; set; }
        public PravoUpravljanjaKorisnikomListModelItem VrstaUloge { get; set; }
    }
}
