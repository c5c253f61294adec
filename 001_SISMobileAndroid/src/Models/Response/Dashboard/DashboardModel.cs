/*
 * Gathers the response shapes read for the Dashboard. These are the nested NaredneSedmiceListModel
 * chain down through NaredneSedmiceListModelItem and Dan to CasModel, the PosljednjeAktivnosti
 * entries, SifarnikModel items, Dogadjaji with their VrstaDogadjaja, and a flat
 * CasoviDashboardListModel. Each list type is a thin wrapper whose Items property holds the
 * entries, so callers read Items rather than a bare list.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Dashboard
{
    /// <summary>
    /// Dashboard counterpart of CasModelMobile: MetodskeJedinice here is just a list of strings,
    /// and Smjerovi uses CasSmjerModel, which has no MetodskeJediniceLista.
    /// </summary>
    public class CasModel
    {
        public int Id { get; set; }
        public int? CasRealizacijaId { get; set; }
        public int SemestarId { get; set; }
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        public int[] SmjerIds { get; set; }
        public List<CasSmjerModel> Smjerovi { get; set; }
        public DateTime Datum { get; set; }
        public int? CasoviRasporedStavkaId { get; set; }
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public int? CasPeriodRedniBroj { get; set; }
        public bool? UnesenoPrisustvo { get; set; }
        public bool RucnaIzmjena { get; set; }
        public List<string> NastavneCjeline { get; set; }
        public string Odjeljenje { get; set; }
        public List<int> MetodskeJediniceId { get; set; }
        /// <summary>
        /// Parallel to MetodskeJediniceId; the two lists are separate and nothing here checks that
        /// their lengths match.
        /// </summary>
        public List<string> MetodskeJedinice { get; set; }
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
    }

    /// <summary>
    /// Same as CasSmjerModelMobile without the MetodskeJediniceLista.
    /// </summary>
    public class CasSmjerModel
    {
        public int Id { get; set; }
        public int SmjerId { get; set; }
        public string Smjer { get; set; }
        public int CasId { get; set; }
    }

    /// <summary>
    /// NaredneSedmicePeriod is one label for the whole set, while Items holds the
    /// NaredneSedmiceListModelItem entries.
    /// </summary>
    public class NaredneSedmiceListModel
    {
        public string NaredneSedmicePeriod { get; set; }
        public List<NaredneSedmiceListModelItem> Items { get; set; }
    }

    /// <summary>
    /// Order is a plain int read from the response; the class does no sorting, so any ordering is
    /// up to whoever reads Order.
    /// </summary>
    public class NaredneSedmiceListModelItem
    {
        public int Order { get; set; }
        public List<Dan> Dani { get; set; }
    }

    /// <summary>
    /// Klikan sits on the Dan itself as well as on each CasModel, so a day and its lessons carry
    /// separate flags.
    /// </summary>
    public class Dan
    {
        public DateTime Datum { get; set; }
        public bool Klikan { get; set; }
        public List<CasModel> Casovi { get; set; }
    }

    public class PosljednjeAktivnostiListModel
    {
        public List<PosljednjeAktivnostiListModelItem> Items { get; set; }
    }

    /// <summary>
    /// Name is not a string but a NazivUcenikaLogResponseModel object with its own Ime, Vrsta,
    /// Odjeljenje and Datum.
    /// </summary>
    public class PosljednjeAktivnostiListModelItem
    {
        public string Tag { get; set; }
        public NazivUcenikaLogResponseModel Name { get; set; }
    }

    /// <summary>
    /// Datum is nullable, unlike most DateTime fields in these models, so entries without one still
    /// deserialize.
    /// </summary>
    public class NazivUcenikaLogResponseModel
    {
        public string Ime { get; set; }
        public string Vrsta { get; set; }
        public string Odjeljenje { get; set; }
        public DateTime? Datum { get; set; }
    }

    /// <summary>
    /// Its Items are SifarnikModel entries, the same wrapper pattern as the other list models.
    /// </summary>
    public class SkoleNastavnikaModel
    {
        public List<SifarnikModel> Items { get; set; }
    }

    /// <summary>
    /// Vrijednost is optional, and Boja is kept as a string as in the lesson models.
    /// </summary>
    public class VrstaDogadjaja
    {
        public int Id { get; set; }
        public string Sifra { get; set; }
        public string Naziv { get; set; }
        public int? Vrijednost { get; set; }
        public string Boja { get; set; }
    }

    public class DogadjajiListModel
    {
        public List<DogadjajiListModelItem> Items { get; set; }
    }

    /// <summary>
    /// Carries both VrstaDogadjajaId and the nested VrstaDogadjaja object; either may be null and
    /// nothing here links them.
    /// </summary>
    public class DogadjajiListModelItem
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public string Kreirao { get; set; }
        public int KreiraoUlogaId { get; set; }
        public DateTime Datum { get; set; }
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public int? VrstaDogadjajaId { get; set; }
        public VrstaDogadjaja VrstaDogadjaja { get; set; }
        public string Mjesto { get; set; }
        /// <summary>
        /// Ucesnici is a plain list of strings, not ids.
        /// </summary>
        public List<string> Ucesnici { get; set; }
        /// <summary>
        /// CijeliDan is stored apart from VrijemeOd and VrijemeDo; nothing here reconciles a
        /// whole-day flag with set times.
        /// </summary>
        public bool CijeliDan { get; set; }
    }

    public class CasoviDashboardListModel
    {
        public List<CasoviDashboardListModelItem> Items { get; set; }
    }

    /// <summary>
    /// Flatter than CasModel: a single SmjerId in place of SmjerIds and Smjerovi, and no
    /// NastavneCjeline, CasPeriodRedniBroj, NijeOdrzan, Nadoknada or CasGodine.
    /// </summary>
    public class CasoviDashboardListModelItem
    {
        public int Id { get; set; }
        public int? CasRealizacijaId { get; set; }
        public int SemestarId { get; set; }
        public int PredmetId { get; set; }
        public string Predmet { get; set; }
        /// <summary>
        /// Plain int, so an item whose JSON lacks SmjerId reads as 0.
        /// </summary>
        public int SmjerId { get; set; }
        public DateTime Datum { get; set; }
        public int? CasoviRasporedStavkaId { get; set; }
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public bool? UnesenoPrisustvo { get; set; }
        public bool RucnaIzmjena { get; set; }
        public string Odjeljenje { get; set; }
        public List<int> MetodskeJediniceId { get; set; }
        public List<string> MetodskeJedinice { get; set; }
        public string Napomena { get; set; }
        public string Boja { get; set; }
        public bool Realizovano { get; set; }
        public bool HoverCas { get; set; }
        public bool Klikan { get; set; }
        public int RazredId { get; set; }
        public string SvrhaPredmeta { get; set; }
        public int SvrhaPredmetaId { get; set; }
    }
}
