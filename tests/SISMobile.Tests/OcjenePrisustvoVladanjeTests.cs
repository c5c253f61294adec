/*
 * Exercises the grades, attendance and conduct screens for a parent and a pupil, against a server
 * seeded from the Podaci JSON. Each test builds an Okruzenje, which its using declaration
 * disposes, logs in, and moves through the app with Device menu, tap and pick calls.
 * Okruzenje.Ekran waits for one expected piece of screen text, and the screen text it returns is
 * then checked for the rest. Server data is changed or read only inside a lock on
 * okruzenje.Podaci. The last test skips the app and calls the HTTP API with the parent's token to
 * see which pupils' data it may read.
 */
using System;
using System.Net;
using System.Net.Http;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class OcjenePrisustvoVladanjeTests
    {
        // Emir (1, VI-1) and Tarik (4, VII-2) are the parent's pupils at school 1; Dino (3) is the pupil user.
        private const string Podaci = @"{ 'AktivnoPolugodiste': 1,
  'VrsteOcjena': [ { 'Id': 1, 'Naziv': 'Usmeni odgovor' } ], 'Moduli': [ { 'Id': 1, 'PredmetId': 1, 'Naziv': 'Algebra' } ],
  'VrsteVladanja': [ { 'Id': 1, 'Naziv': 'Primjerno' }, { 'Id': 2, 'Naziv': 'Dobro' } ],
  'Ocjene': [
    { 'Id': 1, 'UcenikId': 1, 'PredmetId': 1, 'Polugodiste': 1, 'Vrijednost': 4, 'VrstaId': 1, 'Datum': -150, 'Komentar': 'Jednačine', 'ModulId': 1 },
    { 'Id': 2, 'UcenikId': 1, 'PredmetId': 1, 'Polugodiste': 1, 'Vrijednost': 5, 'Zakljucna': true, 'Datum': -110 },
    { 'Id': 3, 'UcenikId': 1, 'PredmetId': 1, 'Polugodiste': 2, 'Vrijednost': 2, 'VrstaId': 1, 'Datum': -5 },
    { 'Id': 4, 'UcenikId': 4, 'PredmetId': 1, 'Polugodiste': 1, 'Opisna': 'Napreduje', 'VrstaId': 1, 'Datum': -100 },
    { 'Id': 5, 'UcenikId': 3, 'PredmetId': 1, 'Polugodiste': 1, 'Vrijednost': 3, 'VrstaId': 1, 'Datum': -120 } ],
  'Izostanci': [
    { 'UcenikId': 1, 'PredmetId': 1, 'Datum': -3, 'Status': 2, 'Komentar': 'Bolest' }, { 'UcenikId': 1, 'PredmetId': 1, 'Datum': -4, 'Status': 1 },
    { 'UcenikId': 4, 'PredmetId': 1, 'Datum': -2, 'Status': 0 },
    { 'UcenikId': 3, 'PredmetId': 1, 'Datum': -3, 'Status': 2 }, { 'UcenikId': 3, 'PredmetId': 1, 'Datum': -4, 'Status': 1 }, { 'UcenikId': 3, 'PredmetId': 1, 'Datum': -5, 'Status': 1 } ],
  'Vladanja': [ { 'UcenikId': 1, 'VrstaId': 1, 'Datum': -30 }, { 'UcenikId': 4, 'VrstaId': 2, 'Datum': -30 }, { 'UcenikId': 3, 'VrstaId': 2, 'Komentar': 'Pričljiv na času', 'Datum': -30 } ] }";

        /// <summary>
        /// Returns only once the pupil spinner shows the first pupil, so the caller starts on a
        /// loaded main screen; the caller owns the result and disposes it.
        /// </summary>
        private static Okruzenje PrijaviRoditelja()
        {
            var okruzenje = new Okruzenje(Podaci);
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            Okruzenje.Ekran("uceniciSpinner \"Emir Hodžić\"");
            return okruzenje;
        }

        // After Back from a detail screen the main toolbar (with the notifications button) is back.
        private static void NazadNaListu(string naslov)
        {
            Device.Back();
            // Ekran waits for the list's title; the notification button, and toolbarNazad being
            // gone, then show that the detail toolbar was replaced and not just retitled.
            Assert.Contains("notifikacijeBtn \"", Okruzenje.Ekran("Toolbar toolbar \"" + naslov + "\""));
            Assert.DoesNotContain("toolbarNazad", Device.Screen());
        }

        [Fact]
        public void Ocjene_RoditeljMijenjaPolugodisteOtvaraPredmetIUcenika()
        {
            using var okruzenje = PrijaviRoditelja();
            Device.Menu("navigation_grades");
            // In the first half-year pupil 1 has the final grade 5 and the ordinary grade 4 for
            // subject 1, shown as "Matematika".
            string ekran = Okruzenje.Ekran("txt_itemOcjene_zakljucna \"5\"");
            Assert.Contains("txt_itemOcjene_predmet \"Matematika\"", ekran);
            Assert.Contains("TextView \"4\"", ekran);
            Device.Tap("drugoPolugodisteToggleBtn");
            // The second half-year holds only grade Id 3, with value 2, and no final grade, so the
            // row reports the grade as not concluded.
            ekran = Okruzenje.Ekran("txt_itemOcjene_zakljucna \"Ocjena nije zaključena\"");
            Assert.Contains("TextView \"2\"", ekran);
            Device.Tap("prvoPolugodisteToggleBtn");
            Okruzenje.Ekran("txt_itemOcjene_zakljucna \"5\"");

            // Row 0 opens subject 1's grades: grade Id 1 takes its description from VrsteOcjena 1
            // and its module from Moduli 1, and its -150 offset is printed as dd.MM.yyyy. with a
            // trailing dot.
            Device.Tap("ocjeneListView", 0);
            ekran = Okruzenje.Ekran("txt_itemOcjenePredmeta_opis \"Usmeni odgovor\"");
            Assert.Contains("txt_itemOcjenePredmeta_ocjena \"4\"", ekran);
            Assert.Contains("txt_itemOcjenePredmeta_datum \"" + DateTime.Today.AddDays(-150).ToString("dd.MM.yyyy.") + "\"", ekran);
            Assert.Contains("txt_itemOcjenePredmeta_komentar \"Jednačine\"", ekran);
            Assert.Contains("txt_itemOcjenePredmeta_modul \"Algebra\"", ekran);
            NazadNaListu("Ocjene");

            // Spinner item 1 is pupil 4, whose only grade has no Vrijednost, so its descriptive
            // text is listed in place of a number.
            Device.Pick("uceniciSpinner", 1);
            Okruzenje.Ekran("TextView \"Napreduje\"");
        }

        // Offline the grades never arrive: the half-year toggles still answer. Back online, a two-letter subject shows.
        [Fact]
        public void Ocjene_PolugodisteBezOcjenaNeRusi_KratakNazivPredmeta()
        {
            using var okruzenje = PrijaviRoditelja();
            // Going offline before the grades screen opens makes its request fail, so the two
            // toggle taps run on half-years with no grades loaded.
            Device.Online = false;
            Device.Menu("navigation_grades");
            Okruzenje.Ekran("Toolbar toolbar \"Ocjene\"");
            Device.Tap("drugoPolugodisteToggleBtn");
            Device.Tap("prvoPolugodisteToggleBtn");
            lock (okruzenje.Podaci)
            {
                okruzenje.Podaci.Predmeti.Find(p => p.Id == 1).Naziv = "TO";
            }
            Device.Online = true;
            Device.Refresh("swipeRefreshLayout");
            // With the two-letter name "TO", the slovo2 view holds the second letter, "O".
            Assert.Contains("txt_itemOcjene_slovo2 \"O\"", Okruzenje.Ekran("txt_itemOcjene_predmet \"TO\""));
        }

        [Fact]
        public void Prisustvo_RoditeljVidiIzostankeIDetaljeZaOdabranogUcenika()
        {
            using var okruzenje = PrijaviRoditelja();
            Device.Menu("navigation_absence");
            // Pupil 1's conduct, VrstaId 1, reads "Primjerno", and its two absences show one of
            // each processed status.
            string ekran = Okruzenje.Ekran("razredUcenika \"VI-1\"");
            Assert.Contains("nazivUcenika \"Emir Hodžić\"", ekran);
            Assert.Contains("skolaUcenika \"OŠ Prva\"", ekran);
            ekran = Okruzenje.Ekran("vladanjeStatus \"Primjerno\"");
            Assert.Contains("novacSifra_tecajnaLista \"Opravdan\"", ekran);
            Assert.Contains("novacSifra_tecajnaLista \"Neopravdan\"", ekran);

            // Row 0 is the absence dated -3, the newer of pupil 1's two, which has the comment and
            // Status 2.
            Device.Tap("priusustvaList", 0);
            ekran = Okruzenje.Ekran("komentarcontent \"Bolest\"");
            Assert.Contains("predmet \"Matematika\"", ekran);
            Assert.Contains("tag \"Opravdan\"", ekran);
            NazadNaListu("Prisustvo");

            Device.Pick("uceniciSpinner", 1);
            // Pupil 4 has conduct VrstaId 2 and only a Status 0 absence, so no justified entry may
            // appear.
            ekran = Okruzenje.Ekran("razredUcenika \"VII-2\"");
            Assert.Contains("nazivUcenika \"Tarik Hodžić\"", ekran);
            ekran = Okruzenje.Ekran("vladanjeStatus \"Dobro\"");
            Assert.Contains("novacSifra_tecajnaLista \"Neobrađen\"", ekran);
            Assert.DoesNotContain("Opravdan", ekran);
        }

        [Fact]
        public void Vladanje_UcenikVidiSvojeVladanjeIBrojeveIzostanaka()
        {
            // Here Prijavi leads straight to MainActivity with no school choice, and the spinner
            // holds the pupil user's own name.
            using var okruzenje = new Okruzenje(Podaci);
            okruzenje.Prijavi("ucenik", "tajna2");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("uceniciSpinner \"Dino Marić\"");
            Device.Menu("navigation_behaviour");
            string ekran = Okruzenje.Ekran("komentarcontent \"Pričljiv na času\"");
            Assert.Contains("nazivUcenika \"Dino Marić\"", ekran);
            Assert.Contains("vladanjeStatus \"Dobro\"", ekran);
            // From pupil 3's absences in Podaci: 1 justified plus 2 unjustified gives 3.
            Assert.Contains("opravdaniCasovi \"1\"", ekran);
            Assert.Contains("neopravdaniCasovi \"2\"", ekran);
            Assert.Contains("ukupnoIzostanaka \"3\"", ekran);
            Okruzenje.Ekran("razredUcenika \"VI-1\"");
        }

        [Fact]
        public void BezMreze_NakonPosjeteOcjenePokazujuIsteOcjene()
        {
            using var okruzenje = new Okruzenje(Podaci);
            okruzenje.Prijavi("ucenik", "tajna2");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("uceniciSpinner \"Dino Marić\"");
            Device.Menu("navigation_grades");
            // The first visit, made online, loads pupil 3's grade 3. The later visit comes after
            // going offline and passing through the conduct screen, so the same grade, subject and
            // unconcluded final must appear without a server answer.
            Okruzenje.Ekran("TextView \"3\"");
            Device.Online = false;
            Device.Menu("navigation_behaviour");
            Okruzenje.Ekran("Toolbar toolbar \"Vladanje\"");
            Device.Menu("navigation_grades");
            string ekran = Okruzenje.Ekran("TextView \"3\"");
            Assert.Contains("txt_itemOcjene_predmet \"Matematika\"", ekran);
            Assert.Contains("txt_itemOcjene_zakljucna \"Ocjena nije zaključena\"", ekran);
        }

        [Fact]
        public void Server_OdbijaRoditeljaKojiTraziTudjegUcenika()
        {
            using var okruzenje = new Okruzenje(Podaci);
            // BaseAddress ends in a slash so that the relative paths below are added after the API
            // path instead of replacing its last segment.
            using var klijent = new HttpClient { BaseAddress = new Uri(okruzenje.ApiUrl + "/") };
            // The login answer's Id becomes the X-Auth-Token header for every later request;
            // .Result blocks until each call ends.
            var prijava = klijent.PostAsync("korisnici/roditelj/tokeni", new StringContent("{ 'lozinka': 'tajna1', 'ulogaId': 0 }")).Result;
            string token = Newtonsoft.Json.Linq.JObject.Parse(prijava.Content.ReadAsStringAsync().Result)["Id"].ToString();
            klijent.DefaultRequestHeaders.Add("X-Auth-Token", token);
            HttpStatusCode Status(string put)
            {
                return klijent.GetAsync(put).Result.StatusCode;
            }
            // Pupils 1 and 4 are the parent's, so they answer 200. Pupil 3 is not, so every
            // endpoint, including the day's lessons for osobaId 3, must answer 403.
            Assert.Equal(HttpStatusCode.OK, Status("ocjeneudnevniku/ucenik/1"));
            Assert.Equal(HttpStatusCode.Forbidden, Status("ocjeneudnevniku/ucenik/3"));
            Assert.Equal(HttpStatusCode.OK, Status("vladanje/vladanje-izostanci?ucenikId=4&skolaId=1"));
            Assert.Equal(HttpStatusCode.Forbidden, Status("vladanje/vladanje-izostanci?ucenikId=3&skolaId=1"));
            Assert.Equal(HttpStatusCode.Forbidden, Status("edashboard/danasnji-casovi?skolaId=1&osobaId=3"));
        }
    }
}
