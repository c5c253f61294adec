/*
 * SkolskaGodinaModel holds one span with DatumOd and DatumDo plus a list of
 * SkolskaGodinaSemestriModel, each with its own span and optional end dates.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class SkolskaGodinaModel
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public DateTime DatumOd { get; set; }
        public DateTime DatumDo { get; set; }
        public bool Aktivna { get; set; }
        public int Vrijednost { get; set; }
        public bool PotvrdjenNastavniPlan { get; set; }
        public int? AktivanKonkursniRokId { get; set; }
        /// <summary>
        /// Stored apart from Semestri, so it need not match Semestri.Count, and null stays distinct
        /// from 0.
        /// </summary>
        public int? BrojSemestara { get; set; }
        public List<SkolskaGodinaSemestriModel> Semestri { get; set; }
    }
    public class SkolskaGodinaSemestriModel
    {
        /// <summary>
        /// Pins the JSON name to lowercase "id" for this property only. The other properties keep
        /// their own names.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public int Id { get; set; }
        public int BrojSemestra { get; set; }
        public DateTime DatumOd { get; set; }
        public DateTime DatumDo { get; set; }
        public DateTime? DatumDoFinalniOsnovna { get; set; }
        public DateTime? DatumDoPrviOsnovna { get; set; }
        public DateTime? DatumDoFinalniSrednja { get; set; }
        public bool Finalni { get; set; }
    }
}
