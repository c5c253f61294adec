/*
 * A child row of Vlasnik, linked through SQLiteNetExtensions: VlasnikId holds the foreign key, and
 * the extension's relationship-aware reads fill the ManyToOne Vlasnik property from it.
 */
using System;
using SISMobileAndroid.Constants;
using SQLiteNetExtensions.Attributes;

namespace SISMobileAndroid.Models.SQLite
{
    public class TokenOffline
    {
        public string Id { get; set; }
        public DateTime DatumKreiranja { get; set; }
        public DateTime DatumIsteka { get; set; }
        public string PosljednjiIp { get; set; }
        public string PosljedniKlijent { get; set; }
        public DateTime DatumZadnjeAkcije { get; set; }
        /// <summary>
        /// TokenTip is an enum from SISMobileAndroid.Constants.
        /// </summary>
        public TokenTip Tip { get; set; }
        public int UlogaId { get; set; }
        public string Uloga { get; set; }
        public string FrontendModul { get; set; }
        public string FrontendModulNaslov { get; set; }

        /// <summary>
        /// Must equal a Vlasnik.Id for the ManyToOne link to resolve.
        /// </summary>
        [ForeignKey(typeof(Vlasnik))]
        public int VlasnikId { get; set; }
        [ManyToOne]
        public Vlasnik Vlasnik { get; set; }
    }
}
