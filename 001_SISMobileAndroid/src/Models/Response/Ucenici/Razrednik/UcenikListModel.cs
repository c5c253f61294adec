/*
 * A list wrapper and its item type. Each item mixes scalar fields with an Android Bitmap property
 * Slika, held next to the nullable SlikaId; the Bitmap ties this class to the Android platform.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Ucenici.Razrednik
{
    public class UcenikListModel
    {
        public List<UcenikListModelItem> Items { get; set; }
    }
    public class UcenikListModelItem
    {
        public int Pozicija { get; set; }
        public int Id { get; set; }
        public string ImeIPrezime { get; set; }
        public int? PolId { get; set; }
        public string Pol { get; set; }
        public string RazredOdjeljenje { get; set; }
        public int? VladanjeId { get; set; }
        public int? VrstaVladanjaId { get; set; }
        public string Vladanje { get; set; }
        public string Komentar { get; set; }
        public DateTime? AktivanOd { get; set; }
        /// <summary>
        /// Starts at 0 when an item is created without a value.
        /// </summary>
        public decimal Uspjeh { get; set; } = 0;
        public bool PostojePopravni { get; set; }
        public bool RedarJe { get; set; }
        public int? SlikaId { get; set; }
        /// <summary>
        /// A reference to a platform Bitmap object, null until it is assigned.
        /// </summary>
        public Android.Graphics.Bitmap Slika { get; set; }
    }
}
