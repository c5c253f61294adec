/*
 * A SQLite row mapped to table Offline. It pairs UrlZahtjeva and a RestSharp Method with
 * DatumSnimanja and ResultContentJson text.
 */
using SQLite;
using RestSharp;
using System;

namespace SISMobileAndroid.Models.SQLite
{
    [Table("Offline")]
    public class Offline
    {
        /// <summary>
        /// Id is stored in column id, and SQLite assigns it on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("id")]
        public int Id { get; set; }
        public string UrlZahtjeva { get; set; }
        public DateTime DatumSnimanja { get; set; }
        public Method Method { get; set; }
        public string ResultContentJson { get; set; }
    }
}
