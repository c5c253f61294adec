/*
 * Property bags describing two nested shapes. OcjeneUcenikaUDnevnikuListModel holds one entry per
 * Polugodiste, each with Predmeti and their OcjenaUDnevnikuModel lists.
 * UcenikOcjeneUDnevnikuListModel holds rows whose Polugodista wrap PoligodistaUDnevnikuModel
 * entries, and each of those holds its own list of the same OcjenaUDnevnikuModel type. The only
 * logic is name-joining properties and two constructors that copy a sequence into a new list.
 */
using Android.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Ocjene
{
    /// <summary>
    /// Ocjena is nullable and sits beside the string OpisnaOcjena and the flag DaLiOpisnaOcjena, so
    /// a row can carry a number, a text, or neither.
    /// </summary>
    public class OcjenaModel
    {
        public int Id { get; set; }
        public int PredmetId { get; set; }
        public string Naziv { get; set; }
        public int? Ocjena { get; set; }
        public string OpisnaOcjena { get; set; }
        public int StvarniPredmetId { get; set; }
        public bool DioProsjeka { get; set; }
        public int PolugodisteId { get; set; }
        public int UcenikId { get; set; }
        public DateTime Datum { get; set; }
        public string Komentar { get; set; }
        public bool DaLiOpisnaOcjena { get; set; }
    }

    public class OcjeneUcenikaUDnevnikuListModel
    {
        public int RazredId { get; set; }
        
        public List<OcjeneUcenikaUDnevnikuListModelItem> Items { get; set; }
    }

    public class OcjeneUcenikaUDnevnikuListModelItem
    {
        public int Polugodiste { get; set; }
        public string Naziv { get; set; }
        public bool Aktivno { get; set; }
        /// <summary>
        /// Nullable, so null stays distinct from an average of 0.
        /// </summary>
        public decimal? AritmetickaSredina { get; set; }
        public List<OcjeneUcenikaPredmet> Predmeti { get; set; }
    }

    public class OcjeneUcenikaPredmet
    {
        public string Naziv { get; set; }
        public decimal? Prosjek { get; set; }
        public ZakljucnaOcjenaModel ZakljucnaOcjena { get; set; }
        public int? OcjenaSaPopravnog { get; set; }
        public List<OcjenaUDnevnikuModel> Ocjene { get; set; }
    }

    public class OcjenaUDnevnikuModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Not nullable here, unlike OcjenaModel.Ocjena, so an unset value reads as 0. Likewise,
        /// AritmetickaSredina below reads as 0m.
        /// </summary>
        public int Ocjena { get; set; }
        public DateTime DatumUnosa { get; set; }
        public string VrstaOcjene { get; set; }
        public string OpisnaOcjena { get; set; }
        public bool Info { get; set; }
        public bool DioProsjeka { get; set; }
        public string Komentar { get; set; }
        public int VrstaOcjeneUDnevnikuId { get; set; }
        public int UcenikId { get; set; }
        public int PredmetSemestraId { get; set; }
        public decimal AritmetickaSredina { get; set; }
        public int PolugodisteId { get; set; }
        public string Modul { get; set; }
    }
    /// <summary>
    /// The Euvet flag sits beside the ModuliPredmetSemestra list, and the class does not link the
    /// flag to the list's contents.
    /// </summary>
    public class PredmetSemestraModulListModel
    {
        public bool Euvet { get; set; }
        public List<PredmetSemestraModulModel> ModuliPredmetSemestra { get; set; }
    }
    public class PredmetSemestraModulModel
    {
        public int Id { get; set; }
        public string NazivModula { get; set; }
        public int EuvetModulId { get; set; }
        public int PredmetSemestraId { get; set; }
        public int PredmetId { get; set; }
        public string NazivPredmeta { get; set; }
    }

    public class UceniciPoligodistaUDnevnikuListModel
    {
        public List<PoligodistaUDnevnikuModel> Items { get; set; }

        /// <summary>
        /// Leaves Items null until it is assigned.
        /// </summary>
        public UceniciPoligodistaUDnevnikuListModel()
        {

        }

        /// <summary>
        /// Copies the sequence into a new List, so later adds or removes on the source leave Items
        /// unchanged, though the element objects are shared. A null argument makes the List
        /// constructor throw ArgumentNullException.
        /// </summary>
        public UceniciPoligodistaUDnevnikuListModel(IEnumerable<PoligodistaUDnevnikuModel> polugodista)
        {
            Items = new List<PoligodistaUDnevnikuModel>(polugodista);
        }
    }

    public class PoligodistaUDnevnikuModel
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public bool Aktivan { get; set; }
        /// <summary>
        /// These three flags are stored independently of ZakljucnaOcjena, OcjenaSaPopravnog and
        /// Ocjene below, and nothing here derives one from another.
        /// </summary>
        public bool PostojiZakljucenaOcjena { get; set; }
        public bool PostojiOcjenaSaPopravnog { get; set; }
        public bool PostojiOcjena { get; set; }
        public ZakljucnaOcjenaModel ZakljucnaOcjena { get; set; }
        public int? OcjenaSaPopravnog { get; set; }
        public UceniciOcjenaUDnevnikuListModel Ocjene { get; set; }
        public PoligodistaUDnevnikuModel()
        {
        }
    }

    public class UceniciOcjenaUDnevnikuListModel
    {
        public List<OcjenaUDnevnikuModel> Items { get; set; }

        public UceniciOcjenaUDnevnikuListModel()
        {

        }

        /// <summary>
        /// Follows the same copy rule as UceniciPoligodistaUDnevnikuListModel: a new List over the
        /// given sequence, shared elements, and ArgumentNullException on null.
        /// </summary>
        public UceniciOcjenaUDnevnikuListModel(IEnumerable<OcjenaUDnevnikuModel> ocjene)
        {
            Items = new List<OcjenaUDnevnikuModel>(ocjene);
        }
    }

    public class UcenikOcjeneUDnevnikuListModel
    {
        public string OdjeljenjeNaziv { get; set; }
        public int PredmetSemestraId { get; set; }
        public string PrezimeRazrednik { get; set; }
        public string ImeRazrednik { get; set; }
        /// <summary>
        /// Surname first: PrezimeRazrednik "A" and ImeRazrednik "B" give "A B". A null part counts
        /// as empty.
        /// </summary>
        public string RazrednikImePrezime => PrezimeRazrednik + " " + ImeRazrednik;
        public List<UcenikOcjeneUDnevnikuModel> Items { get; set; }
        public List<PredmetSemestraModulModel> ModuliPredmetSemestra { get; set; }
        public int PolugodisteId { get; set; }
        public bool PolugodisteAktivno { get; set; }
        public bool RetroaktivanUnosOcjena { get; set; }
    }

    public class UcenikOcjeneUDnevnikuModel
    {
        public int Id { get; set; }
        public int RedniBroj { get; set; }
        public string Prezime { get; set; }
        public string Ime { get; set; }
        /// <summary>
        /// string.Format turns a null argument into an empty string, so Prezime "A" with a null Ime
        /// gives "A " with a trailing space.
        /// </summary>
        public string ImePrezime => string.Format("{0} {1}", Prezime, Ime);
        public string UcenikOdjeljenjeNaziv { get; set; }
        public string KorisnickoIme { get; set; }
        public int? SlikaId { get; set; }
        /// <summary>
        /// Holds an Android Bitmap in memory next to the numeric SlikaId. This class does not keep
        /// the two in step.
        /// </summary>
        public Bitmap Slika { get; set; }
        public DateTime DatumRodjenja { get; set; }
        public string MjestoRodjenja { get; set; }
        public string DrzavaRodjenja { get; set; }
        public string Adresa { get; set; }
        public string Telefon { get; set; }
        public UceniciPoligodistaUDnevnikuListModel Polugodista { get; set; }
        public decimal? AritmetickaSredina { get; set; }
        /// <summary>
        /// Typed as OcjenaModel, whereas PoligodistaUDnevnikuModel and OcjeneUcenikaPredmet use
        /// ZakljucnaOcjenaModel for their ZakljucnaOcjena.
        /// </summary>
        public OcjenaModel ZakljucnaOcjena { get; set; }
        public string ImeOca { get; set; }
        public string PrezimeOca { get; set; }
        /// <summary>
        /// OtacImePrezime, MajkaImePrezime and StarateljImePrezime each join surname, a space and
        /// first name on every read, so with both parts null they return a single space.
        /// </summary>
        public string OtacImePrezime => PrezimeOca + " " + ImeOca;
        public string ImeMajke { get; set; }
        public string PrezimeMajke { get; set; }
        public string MajkaImePrezime => PrezimeMajke + " " + ImeMajke;
        public string ImeStaratelja { get; set; }
        public string PrezimeStaratelja { get; set; }
        public string StarateljImePrezime => PrezimeStaratelja + " " + ImeStaratelja;
    }

    /// <summary>
    /// Has the same six properties as PredmetSemestraModulModel, with no conversion between the two
    /// types here.
    /// </summary>
    public class PredmetSemestraModulList
    {
        public int Id { get; set; }
        public string NazivModula { get; set; }
        public int EuvetModulId { get; set; }
        public int PredmetSemestraId { get; set; }
        public int PredmetId { get; set; }
        public string NazivPredmeta { get; set; }
    }

    /// <summary>
    /// Mirrors OcjenaModel except that DioProsjeka and Datum are nullable, so an unset value is
    /// null rather than false or DateTime.MinValue.
    /// </summary>
    public class ZakljucnaOcjenaModel
    {
        public int Id { get; set; }
        public int PredmetId { get; set; }
        public string Naziv { get; set; }
        public int? Ocjena { get; set; }
        public string OpisnaOcjena { get; set; }
        public int StvarniPredmetId { get; set; }
        public bool? DioProsjeka { get; set; }
        public int PolugodisteId { get; set; }
        public int UcenikId { get; set; }
        public DateTime? Datum { get; set; }
        public string Komentar { get; set; }
        public bool DaLiOpisnaOcjena { get; set; }
    }
}
