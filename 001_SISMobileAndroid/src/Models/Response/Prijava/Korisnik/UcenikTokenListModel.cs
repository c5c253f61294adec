/*
 * UcenikTokenListModel wraps a list of UcenikTokenListModelItem, each holding an Id, name parts
 * and eight independent bool flags.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class UcenikTokenListModel
    {
        public List<UcenikTokenListModelItem> Items { get; set; }
    }
    public class UcenikTokenListModelItem
    {
        public int Id { get; set; }
        public string Prezime { get; set; }
        public string Ime { get; set; }
        /// <summary>
        /// Each flag is false until set, so an unset flag cannot be told apart from a false one.
        /// </summary>
        public bool NaAktivnomkonkursnomRoku { get; set; }
        public bool FinalneListe { get; set; }
        public bool InicijalneListe { get; set; }
        public bool AktivanVodic { get; set; }
        public bool OtvorioUpis { get; set; }
        public bool ValidacijaLicnihPodataka { get; set; }
        public bool ValidacijaUspjeha { get; set; }
        public bool FinaliziraoIzbor { get; set; }
    }
}
