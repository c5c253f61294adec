/*
 * Tests the class teacher's screens for class VIII-5: pupils with their conduct, processing
 * absences, parent meetings and notes to parents. Razrednik logs in and opens one tab of the class
 * screen. RazrednikNaOdjeljenjima stops one step earlier, so a test can change server data before
 * the class loads. SporServer runs an input while holding the server data, to prove the UI thread
 * stays free. Results are read from okruzenje.Podaci under its lock and, for conduct and absences,
 * again from the parent's screens after PrijaviRoditelja.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class RazrednikTests
    {
        // The class teacher 'razrednica' leads VIII-5 (two lessons a day); 'majka' is Kenan's parent.
        private const string Podaci = @"{
  'Korisnici': [
    { 'Id': 11, 'KorisnickoIme': 'razrednica', 'Lozinka': 'r1', 'PunoIme': 'Mirela Softić', 'Uloge': [ 'Nastavnik' ], 'DatumKreiranja': -100 },
    { 'Id': 12, 'KorisnickoIme': 'majka', 'Lozinka': 'm1', 'PunoIme': 'Nermina Zukić', 'Uloge': [ 'Roditelj' ], 'Djeca': [ 11 ], 'DatumKreiranja': -100 } ],
  'Ucenici': [ { 'Id': 11, 'RazredId': 5, 'Ime': 'Kenan', 'Prezime': 'Zukić', 'SlikaId': 7 }, { 'Id': 12, 'RazredId': 5, 'Ime': 'Ajla', 'Prezime': 'Begović', 'PolId': 2 } ],
  'Razredi': [ { 'Id': 5, 'SkolaId': 1, 'Naziv': 'VIII-5', 'Razrednik': 'razrednica', 'Predmeti': [ { 'PredmetId': 1, 'Nastavnik': 'razrednica' }, { 'PredmetId': 2, 'Nastavnik': 'razrednica' } ],
    'Raspored': [ { 'PredmetId': 1, 'Redni': 1, 'Od': '08:00', 'Do': '08:45' }, { 'PredmetId': 2, 'Redni': 2, 'Od': '08:50', 'Do': '09:35' } ] } ],
  'VrsteVladanja': [ { 'Id': 1, 'Naziv': 'Primjerno', 'Ocjena': 5 }, { 'Id': 2, 'Naziv': 'Vrlo dobro', 'Ocjena': 4 }, { 'Id': 3, 'Naziv': 'Dobro', 'Ocjena': 3 } ],
  'RazloziIzostanka': [ { 'Id': 1, 'Naziv': 'Bolest' }, { 'Id': 2, 'Naziv': 'Ostalo' } ],
  'Izostanci': [
    { 'UcenikId': 11, 'PredmetId': 1, 'Datum': -2 }, { 'UcenikId': 11, 'PredmetId': 2, 'Datum': -2 },
    { 'UcenikId': 11, 'PredmetId': 1, 'Datum': -5, 'Status': 1 }, { 'UcenikId': 11, 'PredmetId': 2, 'Datum': -6, 'Status': 2 }, { 'UcenikId': 11, 'PredmetId': 1, 'Datum': -7, 'Status': 2 } ],
  'Vladanja': [ { 'UcenikId': 12, 'VrstaId': 1, 'Datum': -10 } ],
  'Sastanci': [ { 'Id': 1, 'RazredId': 5, 'Naziv': 'Prvi sastanak', 'Datum': -10, 'Od': '17:00', 'Do': '18:00', 'Mjesto': 'Učionica 3', 'Ucenici': [ 12 ] },
    { 'Id': 2, 'RazredId': 5, 'Naziv': 'Bez termina', 'Datum': -20 } ],
  'Informacije': [ { 'Id': 1, 'UcenikId': 12, 'Datum': -4, 'Zapisnik': 'Razgovor o ocjenama' } ],
  'Slike': { '7': 'iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGMwaDgAAAJUAXHIMWMAAAAAAElFTkSuQmCC' }
}";

        /// <summary>
        /// Waits for the class in the menu, opens the class screen, waits for its tabs and picks
        /// one: index 0 lists pupils, 1 absences, and 2 meetings and notes to parents.
        /// </summary>
        private static Okruzenje Razrednik(int tab)
        {
            var okruzenje = new Okruzenje(Podaci);
            okruzenje.Prijavi("razrednica", "r1");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("[0] \"VIII-5\"");
            Device.Menu("nav_item_razrednik", 0);
            Okruzenje.Ekran("tabs [Učenici]");
            Device.Pick("tabs", tab);
            return okruzenje;
        }

        // Logs the class teacher in on the classes tab, from which opening the class sends only its own requests.
        private static Okruzenje RazrednikNaOdjeljenjima()
        {
            var okruzenje = new Okruzenje(Podaci);
            okruzenje.Prijavi("razrednica", "r1");
            Okruzenje.Ekran("[0] \"VIII-5\"");
            Device.Menu("navigation_classes");
            return okruzenje;
        }

        // Holds the server's data while the input runs: the screen must still answer, as the request waits off the UI thread.
        private static void SporServer(Okruzenje okruzenje, Action unos)
        {
            Task posao;
            lock (okruzenje.Podaci)
            {
                posao = Task.Run(unos);
                Thread.Sleep(500);
                // Half a second lets the input reach its request first; Device.Screen must then
                // finish within 2 seconds, or the test fails because the UI thread is taken to be
                // blocked.
                Assert.True(Task.Run(Device.Screen).Wait(2000), "The UI thread waits for the server");
            }
            // The wait comes only after the lock is released, because the held request must finish
            // first; waiting inside the lock would never end if the input needs that lock.
            posao.Wait();
        }

        /// <summary>
        /// Logs the class teacher out and the parent majka in, waits until pupil 11 is selected,
        /// then opens the given menu item.
        /// </summary>
        private static void PrijaviRoditelja(string meni)
        {
            Device.Menu("nav_item_odjava");
            Okruzenje.Unesi("majka", "m1");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("uceniciSpinner \"Kenan Zukić\"");
            Device.Menu(meni);
        }

        [Fact]
        public void UceniciSaVladanjem_VladanjeSeSpremaIVidiKodRoditelja()
        {
            using var okruzenje = Razrednik(0);
            // The dump puts each pupil's conduct on the line after the name at a fixed indent, so
            // the string pairs a name with its own conduct. Pupil 11 has no conduct yet and reads
            // "Neobrađen".
            string ekran = Okruzenje.Ekran("txtIme \"Kenan Zukić\"\n                  TextView txtVladanje \"Neobrađen\"");
            Assert.Contains("txtIme \"Ajla Begović\"\n                  TextView txtVladanje \"Primjerno\"", ekran);

            // Row 1's menu belongs to pupil 11, as the dialog then shows; the conduct item is
            // tapped under SporServer so the dialog's loading must not block the screen.
            Device.Tap("viseOpcijaBtn", 1);
            SporServer(okruzenje, () => Device.Menu("menu_vladanje"));
            ekran = Okruzenje.Ekran("imePrezimeUcenika \"Kenan Zukić\"");
            // The pupil's photo, from Slike entry 7 matching SlikaId 7, may arrive after the text,
            // so the test waits separately on the part after the dialog marker.
            Okruzenje.Cekaj(() => Device.Screen().Split("-- dialog --").Last().Contains("imgProfile (bitmap"), "the pupil's photo in the dialog");
            // The totals count only processed absences: Status 2 on days -6 and -7 gives 2, Status
            // 1 on day -5 gives 1, and 2 + 1 = 3. The two unprocessed absences from day -2 are
            // left out.
            Assert.Contains("txtUkupnoOpravdanih \"2\"", ekran);
            Assert.Contains("txtUkupnoNeopravdanih \"1\"", ekran);
            Assert.Contains("txtUkupnoIzostanaka \"3\"", ekran);
            var dan = DateTime.Today.AddDays(-1);
            // Spinner item 2 is VrstaId 3, the type the row and the parent later show; yesterday's
            // date and the comment are stored with it.
            Device.Pick("vladanjeSpinner", 2);
            Device.Tap("datumText");
            Device.Date(dan.Year, dan.Month, dan.Day);
            Device.Type("komentarText", "Napreduje");
            Device.Button("positive");
            Okruzenje.Toast("Uspješno izmijenjeno vladanje");
            Okruzenje.Ekran("txtIme \"Kenan Zukić\"\n                  TextView txtVladanje \"Dobro\"");
            lock (okruzenje.Podaci)
            {
                var vladanje = okruzenje.Podaci.Vladanja.Single(v => v.UcenikId == 11);
                Assert.Equal((3, "Napreduje", dan), (vladanje.VrstaId, vladanje.Komentar, vladanje.Datum));
            }

            // The parent's conduct screen must show what the class teacher just saved.
            PrijaviRoditelja("navigation_behaviour");
            ekran = Okruzenje.Ekran("vladanjeStatus \"Dobro\"");
            Assert.Contains("komentarcontent \"Napreduje\"", ekran);
        }

        // The conduct types fail to load: the dialog still opens for a pupil with conduct, and Spasi does not crash.
        [Fact]
        public void VrsteVladanjaSeNeUcitaju_DijalogVladanjaSeOtvaraISpasava()
        {
            using var okruzenje = RazrednikNaOdjeljenjima();
            lock (okruzenje.Podaci)
            {
                // Kenan, without conduct, would make the server look through the types too.
                okruzenje.Podaci.Ucenici.RemoveAll(u => u.Id == 11);
                // The null entry in VrsteVladanja is what makes loading the types fail; only pupil
                // 12, who has conduct, is left.
                okruzenje.Podaci.VrsteVladanja.Add(null);
            }
            Device.Menu("nav_item_razrednik", 0);
            Okruzenje.Ekran("txtIme \"Ajla Begović\"\n                  TextView txtVladanje \"Primjerno\"");
            Device.Tap("viseOpcijaBtn", 0);
            Device.Menu("menu_vladanje");
            Okruzenje.Ekran("imePrezimeUcenika \"Ajla Begović\"");
            int toastova = Device.Toasts.Count;
            Device.Button("positive");
            // Spasi must bring some toast, success or error, rather than a crash, so only the
            // count is checked.
            Okruzenje.Cekaj(() => Device.Toasts.Count > toastova, "the answer to Spasi");
        }

        [Fact]
        public void IzostanakCijelogDanaSeOpravdava_RoditeljVidiNoviStatus()
        {
            using var okruzenje = Razrednik(1);
            // Pupil 12 has no absences and is not listed, while pupil 11's two day -2 absences
            // appear, with the name shown surname first.
            string ekran = Okruzenje.Ekran("ListItem_ImePrezime \"Zukić Kenan\"");
            Assert.DoesNotContain("Begović", ekran);
            Assert.Contains("predmet_tv \"Historija\"", ekran);

            Device.Tap("izmjena_button", 0);
            // Row 0's dialog also names subject 1, the other absence of that day.
            ekran = Okruzenje.Ekran("ostali_izostanici_tv \"2\"");
            Assert.Contains("predmet_tv \"Matematika\"", ekran.Substring(ekran.IndexOf("-- dialog --")));
            Device.Tap("opravdan_btn");
            // Reason item 1 is stored as RazlogId 2, and the checkbox applies the choice to the
            // whole day, so both day -2 absences get Status 2, reason 2 and the comment.
            Device.Pick("razlog_izostanka_spinner", 1);
            Device.Type("komentar", "Ljekarsko uvjerenje");
            Device.Tap("svi_izostanci_dana_checkbox");
            Device.Button("positive");
            Okruzenje.Toast("Uspješno obrađen izostanak");
            // With both absences of the day processed, pupil 11 must leave the list.
            Okruzenje.Cekaj(() => !Device.Screen().Contains("Zukić Kenan"), "the processed day leaves the list");
            lock (okruzenje.Podaci)
            {
                var dana = okruzenje.Podaci.Izostanci.Where(i => i.UcenikId == 11 && i.Datum == DateTime.Today.AddDays(-2)).ToList();
                Assert.Equal(2, dana.Count);
                Assert.All(dana, i => Assert.Equal((2, (int?)2, "Ljekarsko uvjerenje"), (i.Status, i.RazlogId, i.KomentarObrade)));
            }

            PrijaviRoditelja("navigation_absence");
            ekran = Okruzenje.Ekran("novacSifra_tecajnaLista");
            Assert.DoesNotContain("Neobrađen", ekran.Substring(ekran.IndexOf("priusustvaList")));
            // Split counts the occurrences: two justified absences from day -2 plus the two older
            // ones make 4, and none is left unprocessed.
            Assert.Equal(4, ekran.Split("novacSifra_tecajnaLista \"Opravdan\"").Length - 1);
        }

        [Fact]
        public void JedanIzostanakBezOdabiraJeNeopravdan_OstaliIzostanciDanaOstaju()
        {
            using var okruzenje = Razrednik(1);
            Okruzenje.Ekran("ListItem_ImePrezime \"Zukić Kenan\"");
            Device.Tap("izmjena_button", 1);
            // With no status button touched, the dialog saves the absence as unjustified, as its
            // checkbox label says, and only for row 1.
            Okruzenje.Ekran("svi_izostanci_dana_checkbox \"Postavi sve izostanke ovog dana na Neopravdan\"");
            SporServer(okruzenje, () => Device.Button("positive"));
            Okruzenje.Toast("Uspješno obrađen izostanak");
            // Two parts from Split mean exactly one izmjena_button remains.
            Okruzenje.Cekaj(() => Device.Screen().Split("izmjena_button").Length == 2, "one absence left");
            lock (okruzenje.Podaci)
            {
                var dana = okruzenje.Podaci.Izostanci.Where(i => i.UcenikId == 11 && i.Datum == DateTime.Today.AddDays(-2)).OrderBy(i => i.PredmetId).ToList();
                // Ordered by subject, subject 1 keeps Status 0 and subject 2 has 1, so the other
                // absence of the day was left as it was.
                Assert.Equal(new[] { 0, 1 }, dana.Select(i => i.Status));
            }
        }

        [Fact]
        public void RazloziIzostankaSeNeUcitaju_IzostanakSeSpremaBezRazloga()
        {
            using var okruzenje = RazrednikNaOdjeljenjima();
            Task posao;
            lock (okruzenje.Podaci)
            {
                // The network drops while the absences are on their way, so the reasons that follow them do not load.
                posao = Task.Run(() => Device.Menu("nav_item_razrednik", 0));
                Thread.Sleep(1000);
                Device.Online = false;
            }
            posao.Wait();
            // The network is back before the absence is saved, so only the reasons are missing,
            // and the save must go through with no reason chosen.
            Device.Online = true;
            Device.Pick("tabs", 1);
            Okruzenje.Ekran("ListItem_ImePrezime \"Zukić Kenan\"");
            Device.Tap("izmjena_button", 1);
            Device.Button("positive");
            Okruzenje.Toast("Uspješno obrađen izostanak");
        }

        [Fact]
        public void RoditeljskiSastanakSeDodajeSUcenicimaIUredjujeKaoOdrzan()
        {
            using var okruzenje = Razrednik(2);
            Okruzenje.Ekran("roditeljskiNaziv \"Prvi sastanak\"");
            Device.Tap("dodajRoditeljskiBtn");
            Okruzenje.Ekran("dialog_Title \"Dodaj roditeljski sastanak\"");
            var dan = DateTime.Today.AddDays(7);
            Device.Type("naziv_editText", "Ekskurzija");
            Device.Tap("datum_editText");
            Device.Date(dan.Year, dan.Month, dan.Day);
            Device.Tap("vrijeme_od_editText");
            Device.Time(17, 30);
            Device.Tap("vrijeme_do_editText");
            Device.Time(18, 15);
            Device.Type("mjesto_editText", "Sala");
            Device.Tap("odabraniUcenici");
            // Check(1) ticks item 1 in the pupil list; the first positive closes that list and the
            // second, under SporServer, saves the meeting.
            Device.Check(1);
            Device.Button("positive");
            SporServer(okruzenje, () => Device.Button("positive"));
            Okruzenje.Toast("Podaci su uspješno sačuvani");
            string ekran = Okruzenje.Ekran("roditeljskiNaziv \"Ekskurzija\"");
            // The row shows the date as dd.MM.yyyy followed by the time span, with the place on
            // the next line.
            Assert.Contains("roditeljskiDatumBroj \"" + dan.ToString("dd.MM.yyyy") + ", 17:30-18:15\"\n                  TextView roditeljskiLokacija \"Sala\"", ekran);
            int id;
            lock (okruzenje.Podaci)
            {
                var s = okruzenje.Podaci.Sastanci.Single(x => x.Naziv == "Ekskurzija");
                // A new meeting is stored with Status 0, and both pupils 11 and 12 are invited.
                Assert.Equal((dan, "17:30", "18:15", 0), (s.Datum, s.Od, s.Do, s.Status));
                Assert.Equal(new[] { 11, 12 }, s.Ucenici.OrderBy(u => u));
                id = s.Id;
            }

            // Opening the edit dialog loads the meeting from the server, so it also runs under
            // SporServer.
            SporServer(okruzenje, () => Device.Tap("roditeljskiIzmjenaBtn", 0));
            ekran = Okruzenje.Ekran("azurirajRoditeljskiNaziv \"Ekskurzija\"");
            Assert.Contains("azurirajRoditeljskiUcenici \"Ajla Begović,", ekran);
            // Status item 1 is stored as Status 1 and listed as "Održan"; the place, the date and
            // the two pupils must stay as they were.
            Device.Pick("azurirajRoditeljskiStatus", 1);
            Device.Type("azurirajRoditeljskiZapisnik", "Prisutni svi roditelji");
            SporServer(okruzenje, () => Device.Button("positive"));
            Okruzenje.Toast("Uspješno spremljeno");
            Okruzenje.Ekran("roditeljskiNaziv \"Ekskurzija\"\n                  ImageButton roditeljskiIzmjenaBtn\n                  TextView roditeljskiStatus \"Održan\"");
            lock (okruzenje.Podaci)
            {
                var s = okruzenje.Podaci.Sastanci.Single(x => x.Id == id);
                Assert.Equal((1, "Prisutni svi roditelji", "Sala", dan), (s.Status, s.Zapisnik, s.Mjesto, s.Datum));
                Assert.Equal(2, s.Ucenici.Count);
            }
        }

        [Fact]
        public void InformacijaRoditeljuSeDodajeIUredjuje()
        {
            using var okruzenje = Razrednik(2);
            Okruzenje.Ekran("txtIme \"Kenan Zukić\"");
            // Row 1's dodajBtn belongs to pupil 11, and the new note is then listed under that
            // pupil with today's date.
            Device.Tap("dodajBtn", 1);
            Okruzenje.Ekran("imePrezimeUcenika \"Kenan Zukić\"");
            Device.Type("komentarText", "Dogovor o dodatnoj nastavi");
            SporServer(okruzenje, () => Device.Button("positive"));
            Okruzenje.Toast("Informacije su uspješno dodane");
            Okruzenje.Ekran("txtIme \"Kenan Zukić\"\n                  Button dodajBtn \"Dodaj\"\n                  ListView informacijeLista\n                    #0\n                      TextView datumText \""
                + DateTime.Today.ToString("dd.MM.yyyy") + "\"\n                      TextView komentarText \"Dogovor o dodatnoj nastavi\"");

            // izmjenaBtn 1 is pupil 11's new note, as the data after saving shows: that note is
            // replaced and pupil 12's note is untouched.
            Device.Tap("izmjenaBtn", 1);
            Okruzenje.Ekran("ucenikText \"Kenan Zukić\"");
            Device.Type("komentarText", "Dodatna nastava utorkom");
            Device.Button("positive");
            Okruzenje.Toast("Informacije su uspješno ažurirane");
            Okruzenje.Ekran("komentarText \"Dodatna nastava utorkom\"");
            lock (okruzenje.Podaci)
            {
                Assert.Equal(new[] { "Dodatna nastava utorkom" }, okruzenje.Podaci.Informacije.Where(i => i.UcenikId == 11).Select(i => i.Zapisnik));
                Assert.Equal("Razgovor o ocjenama", okruzenje.Podaci.Informacije.Single(i => i.UcenikId == 12).Zapisnik);
            }
        }

        [Fact]
        public void SastanakBezVremenaSeUredjuje_SastanakKojiSeNeUcitaJavljaGresku()
        {
            using var okruzenje = Razrednik(2);
            Okruzenje.Ekran("roditeljskiNaziv \"Bez termina\"");
            // Row 1 is meeting 2, which has no times; setting both stores "16:00" and "17:00".
            Device.Tap("roditeljskiIzmjenaBtn", 1);
            Okruzenje.Ekran("azurirajRoditeljskiNaziv \"Bez termina\"");
            Device.Tap("azurirajRoditeljskiVrijemeOd");
            Device.Time(16, 0);
            Device.Tap("azurirajRoditeljskiVrijemeDo");
            Device.Time(17, 0);
            Device.Button("positive");
            Okruzenje.Toast("Uspješno spremljeno");
            lock (okruzenje.Podaci)
            {
                var s = okruzenje.Podaci.Sastanci.Single(x => x.Id == 2);
                Assert.Equal(("16:00", "17:00"), (s.Od, s.Do));
                // Meeting 1 is removed only on the server, so the list still shows it. Its edit
                // button then fails to load and gives a "Greška" toast, while meeting 2 still
                // opens.
                okruzenje.Podaci.Sastanci.RemoveAll(x => x.Id == 1);
            }

            int toastovi = Device.Toasts.Count;
            Device.Tap("roditeljskiIzmjenaBtn", 0);
            Okruzenje.Toast("Greška", toastovi);
            Device.Tap("roditeljskiIzmjenaBtn", 1);
            Okruzenje.Ekran("azurirajRoditeljskiNaziv \"Bez termina\"");
        }

        [Fact]
        public void RazredBezUcenikaDobijaRoditeljskiSastanak()
        {
            using var okruzenje = Razrednik(0);
            Okruzenje.Ekran("txtIme \"Kenan Zukić\"");
            lock (okruzenje.Podaci)
            {
                // Moving every pupil to class 1 leaves VIII-5 empty before the meetings tab loads,
                // and a meeting with only a name must still save.
                okruzenje.Podaci.Ucenici.ForEach(u => u.RazredId = 1);
            }
            Device.Pick("tabs", 2);
            Okruzenje.Ekran("roditeljskiNaziv \"Prvi sastanak\"");
            Device.Tap("dodajRoditeljskiBtn");
            Device.Type("naziv_editText", "Početak godine");
            Device.Button("positive");
            Okruzenje.Toast("Podaci su uspješno sačuvani");
            Okruzenje.Ekran("roditeljskiNaziv \"Početak godine\"");
        }

        [Fact]
        public void UceniciRazredaSeNeUcitaju_GreskaIDodavanjeSastankaCeka()
        {
            using var okruzenje = Razrednik(0);
            Okruzenje.Ekran("txtIme \"Kenan Zukić\"");
            lock (okruzenje.Podaci)
            {
                // The server can no longer list the class's pupils.
                okruzenje.Podaci.Ucenici.Add(null);
            }
            Device.Pick("tabs", 2);
            // The failed pupil list brings a toast; the add button must then neither crash nor
            // open a dialog.
            Okruzenje.Toast("Greška");
            Device.Tap("dodajRoditeljskiBtn");
            Assert.Null(Device.Crash);
            Assert.DoesNotContain("-- dialog", Device.Screen());
        }
    }
}
