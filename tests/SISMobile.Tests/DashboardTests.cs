/*
 * Drives the parent's and the pupil's main screen end to end. Each test builds an Okruzenje from
 * the JSON fixture in Podaci and logs a user in. It then acts through the static Device and reads
 * the device's text dump from Device.Screen(). Sve, Broj and PrijaviRoditelja wrap the usual
 * waits, and the Pocetna array is the set of texts that marks the parent's dashboard as fully
 * loaded. Assertions that read okruzenje.Podaci back take a lock on it, since that object is
 * shared across threads while the app runs. Every test disposes its environment through using, so
 * nothing carries over between tests.
 */
using System.Linq;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class DashboardTests
    {
        // School 1 has a holiday in three days; five notices for all, one for parents only and a newer one for teachers only;
        // an event of each parent's pupil's class and a past one; a grade for activity; two unread notifications and a read one.
        private const string Podaci = @"{
  'NeradniDani': [ { 'SkolaId': 1, 'Naziv': 'Praznik', 'Datum': 3 } ],
  'Obavjestenja': [
    { 'Id': 1, 'SkolaId': 1, 'Naziv': 'O1', 'Sadrzaj': 'Tekst O1', 'Autor': 'nastavnik', 'Datum': -5 },
    { 'Id': 2, 'SkolaId': 1, 'Naziv': 'O2', 'Sadrzaj': 'Tekst O2', 'Autor': 'nastavnik', 'Datum': -4 },
    { 'Id': 3, 'SkolaId': 1, 'Naziv': 'O3', 'Sadrzaj': 'Tekst O3', 'Autor': 'nastavnik', 'Uloge': [ 'Roditelj' ], 'Datum': -3 },
    { 'Id': 4, 'Naziv': 'O4', 'Sadrzaj': 'Tekst O4', 'Autor': 'admin', 'Datum': -2 },
    { 'Id': 5, 'SkolaId': 1, 'Naziv': 'O5', 'Sadrzaj': 'Tekst O5', 'Autor': 'nastavnik', 'Datum': -1 },
    { 'Id': 6, 'SkolaId': 1, 'Naziv': 'Vijeće', 'Sadrzaj': 'Samo nastavnici', 'Autor': 'admin', 'Uloge': [ 'Nastavnik' ], 'Datum': 0 } ],
  'VrsteDogadjaja': [ { 'Id': 1, 'Naziv': 'Sport' } ],
  'Dogadjaji': [
    { 'Id': 1, 'SkolaId': 1, 'RazredId': 1, 'Naziv': 'Izlet', 'Datum': 2, 'Od': '09:00', 'Do': '12:00', 'Mjesto': 'Jahorina', 'VrstaId': 1 },
    { 'Id': 2, 'SkolaId': 1, 'RazredId': 2, 'Naziv': 'Kviz', 'Datum': 4, 'Od': '10:00', 'Do': '11:00', 'Mjesto': 'Sala', 'VrstaId': 1 },
    { 'Id': 3, 'SkolaId': 1, 'Naziv': 'Priredba', 'Datum': -2, 'Od': '18:00', 'Do': '19:00', 'Mjesto': 'Sala', 'VrstaId': 1 } ],
  'Ocjene': [ { 'Id': 1, 'UcenikId': 1, 'PredmetId': 1, 'Polugodiste': 2, 'Vrijednost': 5, 'VrstaId': 1, 'Datum': -1, 'Nastavnik': 'nastavnik' } ],
  'Notifikacije': [
    { 'Id': 1, 'Korisnik': 'roditelj', 'Poruka': 'Nova ocjena', 'Datum': -1 },
    { 'Id': 2, 'Korisnik': 'roditelj', 'Poruka': 'Novi izostanak', 'Datum': -2 },
    { 'Id': 3, 'Korisnik': 'roditelj', 'Poruka': 'Stara', 'Otvorena': true, 'Datum': -3 } ] }";

        /// <summary>
        /// Together these texts mean the parent's dashboard has loaded for the first pupil. The
        /// notice list ends at O2 because only four fit, and btnPrikazi is there because a fifth
        /// exists. Any change to the fixture's notices or to the first pupil's day must be mirrored
        /// here, or PrijaviRoditelja and every return to the dashboard time out.
        /// </summary>
        private static readonly string[] Pocetna =
        {
            "dobrodosli \"Dobrodošli, Amra Hodžić\"", "predmet_danas \"Matematika\"", "odabraniDanDanas \"Danas\"", "txt_itemCas_odjeljenje \"VI-1\"",
            "txt_itemNaktivnost_naslov \"Izlet\"", "koniIzgubili_posljednjeAktivnosti \"Matematika: 5 (VI-1)\"", "expand_parent_textview_obavjestenja \"O2\"", "btnPrikazi"
        };

        // Waits until the screen shows every text; returns the screen.
        private static string Sve(params string[] tekstovi)
        {
            // The screen is reread on each poll, so the condition holds only when all texts appear
            // in one dump; the joined texts serve as Cekaj's description. The screen is read once
            // more after the wait, so the returned text can differ from the dump that satisfied
            // the condition if the app is still changing.
            Okruzenje.Cekaj(() => tekstovi.All(Device.Screen().Contains), string.Join(", ", tekstovi));
            return Device.Screen();
        }

        private static int Broj(string ekran, string tekst)
        {
            // Counts non-overlapping occurrences as the number of pieces minus one. For example,
            // "xAyAz".Split("A") gives three pieces, so 2, and a missing text gives one piece, so
            // 0.
            return ekran.Split(tekst).Length - 1;
        }

        private static void PrijaviRoditelja(Okruzenje okruzenje)
        {
            // Returns only once the whole dashboard is shown, so callers start from a settled
            // screen.
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            Sve(Pocetna);
        }

        [Fact]
        public void PocetnaPokazujeCasoveSedmiceDogadjajeAktivnostiIObavjestenja_DrugiUcenikSvojeCasove()
        {
            using var okruzenje = new Okruzenje(Podaci);
            PrijaviRoditelja(okruzenje);
            // Fourteen days from today, one lesson a day, none on the holiday.
            Okruzenje.Cekaj(() => Broj(Device.Screen(), "(drawable/ic_siva_tacka)") == 13, "13 dots");
            string ekran = Device.Screen();
            Assert.Contains("Dobrodošli, Amra Hodžić", ekran);
            // There are 14 day cells but only 13 dots, because the holiday's cell is drawn without
            // a dot.
            Assert.Equal(14, Broj(ekran, "LinearLayout danLayout"));
            // Kviz belongs to the second pupil's class and Priredba is in the past, so neither
            // shows for the first pupil. O1 is the fifth-newest notice, and Vijeće is for teachers
            // only.
            Assert.DoesNotContain("\"Kviz\"", ekran);
            Assert.DoesNotContain("\"Priredba\"", ekran);
            Assert.DoesNotContain("\"O1\"", ekran);
            Assert.DoesNotContain("Vijeće", ekran);
            Assert.Contains("expand_parent_textview_obavjestenja \"O5\"", ekran);
            Assert.Contains("expand_parent_textview_obavjestenja \"O3\"", ekran);

            // Grid positions count days from today, so position 2 is the day after tomorrow and
            // position 3 is the holiday at offset 3.
            Device.Tap("gridView", 2);
            Okruzenje.Cekaj(() => !Device.Screen().Contains("odabraniDanDanas"), "another day");
            Assert.Contains("txt_itemCas_Vrijeme \"08:00\"", Device.Screen());
            Device.Tap("gridView", 3);
            Okruzenje.Cekaj(() => !Device.Screen().Contains("txt_itemCas_"), "no lessons on the holiday");
            // Pull-to-refresh brings the selection back to today.
            Device.Refresh("swipeRefreshLayout");
            Sve("odabraniDanDanas \"Danas\"", "txt_itemCas_odjeljenje \"VI-1\"");

            // Position 1 of the newest-first list is O4, the notice without a SkolaId; tapping it
            // expands its text.
            Device.Tap("expandableListView", 1);
            Okruzenje.Ekran("sadrzaj_obavjestenja \"Tekst O4\"");

            // Choosing the second pupil reloads every section for class VII-2, whose first lesson
            // starts at 08:50.
            Device.Pick("uceniciSpinner", 1);
            ekran = Sve("txt_itemCas_odjeljenje \"VII-2\"", "txt_itemNaktivnost_naslov \"Kviz\"", "txt_itemCas_Vrijeme \"08:50\"");
            Assert.DoesNotContain("\"Izlet\"", ekran);
            Assert.DoesNotContain("\"VI-1\"", ekran);
        }

        [Fact]
        public void PrikaziViseOtvaraSvaObavjestenja_DodirOtvaraTekst_NazadVraca()
        {
            using var okruzenje = new Okruzenje(Podaci);
            PrijaviRoditelja(okruzenje);
            // The full list has no four-item cut, so O1 now appears. The bottom navigation keeps
            // Početna selected while the list is open.
            Device.Tap("btnPrikazi");
            string ekran = Sve("txt_itemObavjestenje_naslov \"O1\"", "txt_itemObavjestenje_naslov \"O5\"", "toolbarNazad \"Obavještenja\"");
            Assert.DoesNotContain("Vijeće", ekran);
            Assert.Contains("navigation_dashboard \"Početna\" [selected]", ekran);

            // In the newest-first list O5, O4, O3, O2, O1, position 3 is O2.
            Device.Tap("obavjestenjaList", 3);
            Sve("naziv \"O2\"", "sadrzaj \"Tekst O2\"");
            // The first Back closes the detail and the second closes the list. The wait makes sure
            // the detail is gone before the list is checked.
            Device.Back();
            Okruzenje.Cekaj(() => !Device.Screen().Contains("sadrzaj \"Tekst O2\""), "the list again");
            Sve("txt_itemObavjestenje_naslov \"O1\"", "toolbarNazad \"Obavještenja\"");
            Device.Back();
            Sve(Pocetna);
            Assert.Contains("toolbar \"Početna\"", Device.Screen());
        }

        [Fact]
        public void NotifikacijeSeOtvarajuIBrojacPadaNaNulu()
        {
            using var okruzenje = new Okruzenje(Podaci);
            PrijaviRoditelja(okruzenje);
            // The two unread notifications give the badge 2; the one with Otvorena true is not
            // counted.
            Okruzenje.Ekran("notifCount \"2\"");
            Device.Tap("notifikacijeBtn");
            Okruzenje.Aktivnost("NotifikacijeActivity");
            string ekran = Sve("\"Nova ocjena\"", "\"Novi izostanak\"", "\"Stara\"");
            // Newest first: Nova ocjena (offset -1) comes before Novi izostanak (-2).
            Assert.True(ekran.IndexOf("Nova ocjena") < ekran.IndexOf("Novi izostanak"));
            // Opening the screen marks every notification opened in the shared data, which is read
            // under the lock.
            Okruzenje.Cekaj(() => { lock (okruzenje.Podaci) { return okruzenje.Podaci.Notifikacije.All(n => n.Otvorena); } }, "all opened");

            Device.Back();
            Okruzenje.Aktivnost("MainActivity");
            Sve(Pocetna);
            // The badge is read straight from the view because, once it is at zero, it is left out
            // of the screen dump, as the last assertion checks.
            var brojac = Device.CurrentActivity.FindViewById<Android.Widget.TextView>(SISMobileAndroid.Resource.Id.notifCount);
            Okruzenje.Cekaj(() => brojac.Text == "0", "count 0");
            Assert.DoesNotContain("notifCount", Device.Screen());
        }

        [Fact]
        public void BezMrezePocetnaPokazujeIstePodatke()
        {
            using var okruzenje = new Okruzenje(Podaci);
            PrijaviRoditelja(okruzenje);
            Okruzenje.Cekaj(() => Broj(Device.Screen(), "(drawable/ic_siva_tacka)") == 13, "13 dots");
            // The online dump is the reference: offline, the rebuilt dashboard must match it
            // character for character, including order and dots.
            string online = Device.Screen();

            // Offline the user opens the main screen again (through the school choice): every section comes from the cache.
            Device.Online = false;
            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Cekaj(() => Device.Screen() == online, "the same dashboard offline");
        }

        [Fact]
        public void UcenikVidiObavjestenjaSvojeUloge_BezPrikaziViseKadIhJeCetiri()
        {
            using var okruzenje = new Okruzenje(Podaci);
            // Unlike the parent's login, this one is followed by a wait for MainActivity itself.
            okruzenje.Prijavi("ucenik", "tajna2");
            Okruzenje.Aktivnost("MainActivity");
            // The pupil sees O1, O2, O4 and O5, since O3 is for parents and Vijeće for teachers.
            // Exactly four remain, so btnPrikazi is not shown, and Kviz belongs to another class.
            string ekran = Sve("dobrodosli \"Dobrodošli, Dino Marić\"", "expand_parent_textview_obavjestenja \"O1\"", "txt_itemNaktivnost_naslov \"Izlet\"");
            Assert.DoesNotContain("\"O3\"", ekran);
            Assert.DoesNotContain("btnPrikazi", ekran);
            Assert.DoesNotContain("\"Kviz\"", ekran);
        }
    }
}
