/*
 * The parent table for TokenOffline rows: an auto-increment integer key plus account fields, and a
 * OneToMany TokenOfflines list whose cascade covers every operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using SQLiteNetExtensions.Attributes;

namespace SISMobileAndroid.Models.SQLite
{
    public class Vlasnik
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string KorisnickoIme { get; set; }
        public string Email { get; set; }
        public int TrenutnaUlogaId { get; set; }
        public string PunoIme { get; set; }
        public DateTime DatumKreiranja { get; set; }
        public bool Onemogucen { get; set; }
        public int? SlikaProfilaDokumentId { get; set; }
        public int? Jezik { get; set; }
        public bool SkolaRetroaktivniUnosOcjena { get; set; }

        /// <summary>
        /// With CascadeOperation.All, the extension's recursive insert, read and delete also act on
        /// the linked TokenOffline rows. Plain sqlite-net calls skip this list, because the
        /// relationship attribute excludes it from the columns.
        /// </summary>
        [OneToMany(CascadeOperations = CascadeOperation.All)]
        public List<TokenOffline> TokenOfflines { get; set; }
    }
}
