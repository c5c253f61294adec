/*
 * Describes lessons as response models in two shapes. CasModelMobile is one lesson in detail. It
 * holds a CasSmjerModelMobile per Smjer and a MetodskeJediniceListModel that has a FilterLista
 * plus one PreporucenaMetodskaJedinica. SviCasoviListModel is nested three levels deep: Items by
 * PeriodSedmice, each holding DanSedmice days, and each day holding CasDana entries with a lighter
 * set of lesson fields.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Casovi
{

    /// <summary>
    /// Same fields as the Dashboard CasModel except that Smjerovi holds CasSmjerModelMobile,
    /// MetodskeJedinice is a MetodskeJediniceListModel rather than a list of strings, and it adds
    /// PrethodniCasId, SljedeciCasId and RedniBrojNastavnogDana.
    /// </summary>
    public class CasModelMobile
    {
        public int Id { get; set; }
        /// <summary>
        /// Nullable, so a JSON null deserializes here; with Newtonsoft.Json a null read into a
        /// plain int throws.
        /// </summary>
        public int? CasRealizacijaId { get; set; }
        public int SemestarId { get; set; }
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        /// <summary>
        /// SmjerIds and Smjerovi are filled separately from the JSON; nothing here keeps them in
        /// step.
        /// </summary>
        public int[] SmjerIds { get; set; }
        public List<CasSmjerModelMobile> Smjerovi { get; set; }
        public DateTime Datum { get; set; }
        public int? CasoviRasporedStavkaId { get; set; }
        /// <summary>
        /// Times are strings while Datum is a DateTime, so nothing here combines a time with the
        /// date.
        /// </summary>
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public int? CasPeriodRedniBroj { get; set; }
        /// <summary>
        /// Three-state: true, false, or null when the value is absent.
        /// </summary>
        public bool? UnesenoPrisustvo { get; set; }
        public bool RucnaIzmjena { get; set; }
        public List<string> NastavneCjeline { get; set; }
        public string Odjeljenje { get; set; }
        public List<int> MetodskeJediniceId { get; set; }
        /// <summary>
        /// This list sits at lesson level; each CasSmjerModelMobile in Smjerovi carries its own
        /// MetodskeJediniceLista as well.
        /// </summary>
        public MetodskeJediniceListModel MetodskeJedinice { get; set; }
        public string Napomena { get; set; }
        public string Boja { get; set; }
        public bool Realizovano { get; set; }
        public bool HoverCas { get; set; }
        public bool Klikan { get; set; }
        public int RazredId { get; set; }
        public bool? NijeOdrzan { get; set; }
        public int? Nadoknada { get; set; }
        public int? CasGodine { get; set; }
        public string SvrhaPredmeta { get; set; }
        public int SvrhaPredmetaId { get; set; }
        public int? PrethodniCasId { get; set; }
        public int? SljedeciCasId { get; set; }
        public int? RedniBrojNastavnogDana { get; set; }
    }

    /// <summary>
    /// Per-Smjer entry with its own MetodskeJediniceLista, so each Smjer can hold a different list
    /// than the lesson-level MetodskeJedinice.
    /// </summary>
    public class CasSmjerModelMobile
    {
        public int Id { get; set; }
        public int SmjerId { get; set; }
        public string Smjer { get; set; }
        public int CasId { get; set; }
        public MetodskeJediniceListModel MetodskeJediniceLista { get; set; }
    }

    /// <summary>
    /// FilterLista and PreporucenaMetodskaJedinica share one item type; nothing here requires the
    /// recommended item to also appear in FilterLista.
    /// </summary>
    public class MetodskeJediniceListModel
    {
        public List<MetodskeJediniceListModelItem> FilterLista { get; set; }
        public MetodskeJediniceListModelItem PreporucenaMetodskaJedinica { get; set; }

        /// <summary>
        /// Nested class, so code outside names it
        /// MetodskeJediniceListModel.MetodskeJediniceListModelItem.
        /// </summary>
        public class MetodskeJediniceListModelItem
        {
            public int Id { get; set; }
            public int NastavnaCjelinaId { get; set; }
            public string NastavnaCjelina { get; set; }
            public string Naziv { get; set; }
            public int CasGodine { get; set; }
            public bool RucnaIzmjena { get; set; }
        }
    }

    /// <summary>
    /// Count is read separately from Items, so it need not equal Items.Count; Subota is a
    /// standalone flag.
    /// </summary>
    public class SviCasoviListModel
    {
        public bool Subota { get; set; }
        public int Count { get; set; }
        public List<SviCasoviListModelItem> Items { get; set; }
    }

    /// <summary>
    /// One PeriodSedmice label with its list of DanSedmice entries.
    /// </summary>
    public class SviCasoviListModelItem
    {
        public string PeriodSedmice { get; set; }
        public List<DanSedmice> Dani { get; set; }
    }

    /// <summary>
    /// A DateTime day with its CasDana entries.
    /// </summary>
    public class DanSedmice
    {
        public DateTime Datum { get; set; }
        public List<CasDana> Casovi { get; set; }
    }

    /// <summary>
    /// Flatter than CasModelMobile: no VrijemeDo or Smjerovi, DatumCasa repeats the date as a
    /// string beside the Datum DateTime, and MetodskeJedinice holds MetodskaJedinicaSmjer entries
    /// from the MetodskeJedinice response namespace.
    /// </summary>
    public class CasDana
    {
        public int Id { get; set; }
        public int? CasRealizacijaId { get; set; }
        public int SemestarId { get; set; }
        public int RazredId { get; set; }
        public int[] SmjerIds { get; set; }
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        public DateTime Datum { get; set; }
        public string DatumCasa { get; set; }
        public string Odjeljenje { get; set; }
        public string VrijemeOd { get; set; }
        public List<string> NastavneCjeline { get; set; }
        public List<Response.MetodskeJedinice.MetodskaJedinicaSmjer> MetodskeJedinice { get; set; }
        public bool Realizovano { get; set; }
        public bool HoverCas { get; set; }
        public bool Klikan { get; set; }
        public bool? NijeOdrzan { get; set; }
        public int? Nadoknada { get; set; }
        public int? RedniBrojNastavnogDana { get; set; }
        public string SvrhaPredmeta { get; set; }
        public int SvrhaPredmetaId { get; set; }
    }
}
