/*
 * Exercises the teacher's class book end to end over the Dnevnik fixture. A teacher logs in, opens
 * one of the taught classes and works in its Časovi, Prisustvo or Ocjene tab; the test then checks
 * both the screen and the records in okruzenje.Podaci. OtvoriOdjeljenje is the usual entry point
 * and returns an environment the caller must dispose. RoditeljVidi switches the same device to the
 * parent to confirm the effect on that side. Dan and Cas turn a day offset into the displayed date
 * and into class 1's stored lesson. Reads and edits of the shared data happen under a lock on
 * Podaci, and edits made there change what the app loads next.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    // The teacher's class book (J16–J19): classes, lessons, attendance and grades.
    public class DnevnikNastavnikaTests
    {
        // One teaching unit in Razlomci, none yet in Geometrija; Emir has a grade in the first half-year, Dino in the second; day +2 is a holiday;
        // the teacher's third class, VIII-3, has two tracks and its Historija two units.
        private const string Dnevnik = @"{
  'VrsteOcjena': [ { 'Id': 1, 'Naziv': 'Usmeni odgovor' }, { 'Id': 2, 'Naziv': 'Pismena provjera' } ],
  'Razredi': [ { 'Id': 4, 'SkolaId': 1, 'Naziv': 'VIII-3', 'Smjerovi': [ { 'Id': 1, 'Naziv': 'Opći' }, { 'Id': 2, 'Naziv': 'Jezički' } ],
    'Predmeti': [ { 'PredmetId': 2, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 2, 'Redni': 3, 'Od': '09:40', 'Do': '10:25' } ] } ],
  'NastavneCjeline': [ { 'Id': 1, 'PredmetId': 1, 'Naziv': 'Razlomci' }, { 'Id': 2, 'PredmetId': 1, 'Naziv': 'Geometrija' }, { 'Id': 3, 'PredmetId': 2, 'Naziv': 'Srednji vijek' } ],
  'MetodskeJedinice': [ { 'Id': 1, 'CjelinaId': 1, 'Naziv': 'Pojam razlomka' }, { 'Id': 2, 'CjelinaId': 3, 'Naziv': 'Bosansko kraljevstvo' }, { 'Id': 3, 'CjelinaId': 3, 'Naziv': 'Stećci' } ],
  'NeradniDani': [ { 'SkolaId': 1, 'Naziv': 'Praznik', 'Datum': 2 } ],
  'Ocjene': [
    { 'Id': 1, 'UcenikId': 1, 'PredmetId': 1, 'Polugodiste': 1, 'Vrijednost': 4, 'VrstaId': 2, 'Datum': -100, 'Nastavnik': 'nastavnik' },
    { 'Id': 2, 'UcenikId': 3, 'PredmetId': 1, 'Polugodiste': 2, 'Vrijednost': 2, 'VrstaId': 1, 'Datum': -3, 'Nastavnik': 'nastavnik' } ]
}";

        private static string Dan(int dana)
        {
            // The invariant culture and a fixed day.month.year pattern with leading zeros make the
            // string match aktivniCasDatumTxt whatever the device culture. For example, Dan(-1) is
            // yesterday's date.
            return DateTime.Today.AddDays(dana).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        // The teacher logs in, opens Odjeljenja and the taught class at that position; waits for its tab.
        private static Okruzenje OtvoriOdjeljenje(int pozicija, int tab)
        {
            // In the taught list, positions are 0 for VI-1, 1 for VII-2 and 2 for VIII-3; tabs are
            // 0 Časovi, 1 Prisustvo and 2 Ocjene. The caller owns the returned environment and
            // disposes it with using.
            var okruzenje = new Okruzenje(Dnevnik);
            okruzenje.PrijaviUSkolu("nastavnik", "tajna3");
            // The method waits for the navigation item before tapping it, then for the class list
            // and the lesson time, so each tap hits a loaded screen.
            Okruzenje.Ekran("navigation_classes");
            Device.Menu("navigation_classes");
            Okruzenje.Ekran("lblOdjeljenje \"VII-2\"");
            Device.Tap("odjeljenjaListView", pozicija);
            Okruzenje.Ekran("aktivniCasVrijemeTxt");
            Device.Pick("tab_layout", tab);
            return okruzenje;
        }

        // Logs the teacher out and the parent in (the stored school stays), on the screen of that bottom-navigation item.
        private static string RoditeljVidi(string stavka, string tekst)
        {
            Device.Menu("nav_item_odjava");
            Okruzenje.Unesi("roditelj", "tajna1");
            // The pupil spinner showing the first pupil marks the parent's main screen as loaded
            // before the bottom item is chosen.
            Okruzenje.Ekran("uceniciSpinner \"Emir Hodžić\"");
            Device.Menu(stavka);
            return Okruzenje.Ekran(tekst);
        }

        private static SisApi.Cas Cas(Okruzenje okruzenje, int dana)
        {
            // Single throws unless class 1 has exactly one lesson on that day; the tests call it
            // only for today and tomorrow.
            return okruzenje.Podaci.Casovi.Single(c => c.RazredId == 1 && c.Datum.Date == DateTime.Today.AddDays(dana));
        }

        [Fact]
        public async Task Odjeljenja_PredavanaIVodjenaOtvarajuNastavnikoveTabove()
        {
            using var okruzenje = new Okruzenje(Dnevnik);
            okruzenje.PrijaviUSkolu("nastavnik", "tajna3");
            // The drawer lists the taught classes with their subject; index 0 of
            // nav_item_odjeljenja opens VI-1 Matematika straight on its current lesson.
            Okruzenje.Ekran("[1] \"VII-2 Matematika\"");
            Device.Menu("nav_item_odjeljenja", 0);
            Okruzenje.Ekran("Toolbar toolbar \"VI-1 Matematika\"");
            Okruzenje.Ekran("aktivniCasVrijemeTxt \"08:00 - 08:45\"");

            Device.Back();
            // The classes load off the UI thread: the screen shows while the server has not answered.
            Task<string> meni;
            // Holding the lock keeps the class list from arriving, so the toolbar can appear only
            // if the menu tap does not wait for that list. The tap runs on another task because
            // Device.Menu would otherwise block this thread inside the lock, and the task is
            // awaited only after the lock is released.
            lock (okruzenje.Podaci)
            {
                meni = Task.Run(() => Device.Menu("navigation_classes"));
                Okruzenje.Ekran("Toolbar toolbar \"Odjeljenja\"");
            }
            await meni;
            string ekran = Okruzenje.Ekran("lblOdjeljenje \"VII-2\"");
            // The Nastavnik filter is on by default and lists the taught classes VI-1 and VII-2;
            // III-2 must not appear.
            Assert.Contains("ToggleButton Nastavnik \"Nastavnik\" [x]", ekran);
            Assert.Contains("lblOdjeljenje \"VI-1\"", ekran);
            Assert.DoesNotContain("III-2", ekran);
            // Razrednik shows only VI-1. Switching back restores the taught list, where position 1
            // is VII-2 with its 08:50 lesson.
            Device.Tap("Razrednik");
            ekran = Okruzenje.Ekran("ToggleButton Razrednik \"Razrednik\" [x]");
            Assert.Contains("lblOdjeljenje \"VI-1\"", ekran);
            Assert.DoesNotContain("lblOdjeljenje \"VII-2\"", ekran);
            Device.Tap("Nastavnik");
            Okruzenje.Ekran("lblOdjeljenje \"VII-2\"");
            Device.Tap("odjeljenjaListView", 1);
            ekran = Okruzenje.Ekran("tab_layout [Časovi] | Prisustvo | Ocjene");
            Assert.Contains("Toolbar toolbar \"VII-2 Matematika\"", ekran);
            Okruzenje.Ekran("aktivniCasVrijemeTxt \"08:50 - 09:35\"");
        }

        [Fact]
        public void Casovi_StrelicePomjerajuCas_NovaJedinica_OdrzanCasVodiNaPrisustvo()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 0);
            string ekran = Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(0) + "\"");
            // The lesson number of the year is the count of class 1 lessons up to and including
            // today, matched as a prefix of the displayed text.
            Assert.Contains("aktivniCasRedniBrojTxt \"Čas godine: " + okruzenje.Podaci.Casovi.Count(c => c.RazredId == 1 && c.Datum.Date <= DateTime.Today), ekran);
            Assert.Contains("odrziCasBtn \"Održi čas\"", ekran);
            // Yesterday's lesson is already held. Tomorrow's is not, and it preselects the
            // subject's only unit.
            Device.Tap("lijeviCasBtn");
            Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(-1) + "\"");
            Okruzenje.Ekran("Čas je održan");
            Device.Tap("desniCasBtn");
            Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(0) + "\"");
            Device.Tap("desniCasBtn");
            Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(1) + "\"");
            Okruzenje.Ekran("odabirMetodskeJedinice \"Pojam razlomka\"");

            // Device.Toasts only grows, so each Toast wait takes the count before the action and
            // looks only at toasts after it.
            int toastova = Device.Toasts.Count;
            Device.Tap("btnDodajMetodskuJedinicu");
            Device.Type("nazivMetodskeJedinice", "Obim trougla");
            // Position 1 of the topic spinner is Geometrija, topic 2, which the stored unit's
            // CjelinaId confirms below.
            Device.Pick("nastavnaCjelinaSpinner", 1);
            Device.Button("positive");
            Okruzenje.Toast("Uspješno ste dodali metodsku jedinicu", toastova);
            // The picker is opened only after the loader is gone, so it lists the new unit.
            Okruzenje.Cekaj(() => !Device.Screen().Contains("casoviFragmentLoader"), "the lesson reloaded");
            Device.Tap("odabirMetodskeJedinice");
            ekran = Okruzenje.Ekran("] Obim trougla");
            // The picker shows one checkbox per unit. The new unit at position 1 is checked only
            // if it is not already, because Device.Check toggles.
            Assert.Contains("[0] [", ekran);
            if (!ekran.Contains("[1] [x] Obim trougla"))
            {
                Device.Check(1);
            }
            Device.Button("positive");
            Okruzenje.Ekran("Obim trougla\" of");

            Device.Tap("odrziCasBtn");
            Okruzenje.Toast("Čas je uspješno održan", toastova);
            ekran = Okruzenje.Ekran("tab_layout Časovi | [Prisustvo] | Ocjene");
            // Holding the lesson moves to Prisustvo with tomorrow's date, formatted with the
            // default thread culture's short date pattern.
            Okruzenje.Ekran("datumIzvodjenja \"" + DateTime.Today.AddDays(1).ToString("d", CultureInfo.DefaultThreadCurrentCulture) + "\"");
            lock (okruzenje.Podaci)
            {
                // The stored lesson is held and lists the new unit, which belongs to topic 2.
                var cas = Cas(okruzenje, 1);
                var nova = okruzenje.Podaci.MetodskeJedinice.Single(m => m.Naziv == "Obim trougla");
                Assert.True(cas.Realizovano);
                Assert.Equal(2, nova.CjelinaId);
                Assert.Contains(nova.Id, cas.MetodskeJedinice);
            }
            // Back on Časovi, the lesson reads as held and offers no hold button.
            Device.Pick("tab_layout", 0);
            ekran = Okruzenje.Ekran("Čas je održan");
            Assert.Contains("aktivniCasDatumTxt \"" + Dan(1) + "\"", ekran);
            Assert.DoesNotContain("odrziCasBtn", ekran);
        }

        [Fact]
        public void Casovi_CasSaDvaSmjera_SvakiSmjerCuvaSvojeJedinice()
        {
            using var okruzenje = OtvoriOdjeljenje(2, 0);
            // VIII-3 opens on its Historija lesson with the Jezički track shown; checking
            // positions 0 and 1 toggles its two units.
            Okruzenje.Ekran("smjerCasaTw \"Jezički\"");
            Device.Tap("odabirMetodskeJedinice");
            Device.Check(0);
            Device.Check(1);
            Device.Button("positive");
            Okruzenje.Ekran("odabirMetodskeJedinice \"Stećci\"");
            int toastova = Device.Toasts.Count;
            Device.Tap("odrziCasBtn");
            Okruzenje.Toast("Čas je uspješno održan", toastova);
            lock (okruzenje.Podaci)
            {
                var cas = okruzenje.Podaci.Casovi.Single(c => c.RazredId == 4 && c.Datum.Date == DateTime.Today);
                // SmjerMetodskeJedinice is indexed by the track Ids 1 and 2, and each holds its
                // own list of unit Ids, here {3} and {2}.
                Assert.Equal(new[] { 3 }, cas.SmjerMetodskeJedinice[1]);
                Assert.Equal(new[] { 2 }, cas.SmjerMetodskeJedinice[2]);
            }
        }

        [Fact]
        public void Prisustvo_OdsutanUcenikSeVidiURoditeljevomPrisustvu()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 1);
            string ekran = Okruzenje.Ekran("lblUcenik \"Marić Dino\"");
            // Pupils are listed by surname. 08:00 is VI-1's first lesson today, and
            // radioButtonOdsutni marks everyone absent.
            Assert.True(ekran.IndexOf("Hodžić Emir") < ekran.IndexOf("Marić Dino"));
            Assert.Contains("lblVrijeme \"08:00\"", ekran);
            Assert.Contains("radioButtonOdsutni", ekran);
            int toastova = Device.Toasts.Count;
            // Marking row 0 absent and saving must set UnesenoPrisustvo and store exactly one
            // absence on today's lesson, for pupil 1.
            Device.Tap("odsutanBtn", 0);
            Device.Tap("unesiPrisustvoBtn");
            Okruzenje.Toast("Uspješno snimljeno prisustvo", toastova);
            lock (okruzenje.Podaci)
            {
                var cas = Cas(okruzenje, 0);
                Assert.True(cas.UnesenoPrisustvo);
                Assert.Equal(1, okruzenje.Podaci.Izostanci.Single(i => i.CasId == cas.Id).UcenikId);
            }
            // Once attendance is stored, the mark-all choice disappears.
            Okruzenje.Cekaj(() => !Device.Screen().Contains("radioButtonOdsutni"), "the mark-all choice hidden");

            // The parent's absence screen lists the Matematika absence with the status Neobrađen.
            ekran = RoditeljVidi("navigation_absence", "novacSifra_tecajnaLista");
            Assert.Contains("telefon_tecajnaLista \"Matematika\"", ekran);
            Assert.Contains("novacSifra_tecajnaLista \"Neobrađen\"", ekran);
        }

        [Fact]
        public void Ocjene_PolugodistaIUnosOcjeneURedUcenikaIKodRoditelja()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 2);
            string ekran = Okruzenje.Ekran("imePrezimeUcenika \"Marić Dino\"");
            // The grid opens on the first half-year, where only the -100 grade (4) falls; the
            // second half-year shows only the 2.
            Assert.Contains("prvoPolugodisteToggleBtn \"I polugodište\" [x]", ekran);
            Assert.Contains("lblJednaOcjena \"4\"", ekran);
            Device.Tap("drugoPolugodisteToggleBtn");
            ekran = Okruzenje.Ekran("lblJednaOcjena \"2\"");
            Assert.Contains("drugoPolugodisteToggleBtn \"II polugodište\" [x]", ekran);
            Assert.DoesNotContain("lblJednaOcjena \"4\"", ekran);

            int toastova = Device.Toasts.Count;
            // Row 0 is the first pupil. The dialog picks 5, spinner position 1 (grade type 2) and
            // a comment.
            Device.Tap("unesiOcjenuBtn", 0);
            Okruzenje.Ekran("-- dialog --");
            Device.Tap("petToggleButton");
            Device.Pick("spinnerVrstaOcjene", 1);
            Device.Type("komentarText", "Bravo");
            Device.Button("positive");
            Okruzenje.Toast("Ocjena je spremljena", toastova);
            ekran = Okruzenje.Ekran("lblJednaOcjena \"5\"");
            // The new 5 appears before the second pupil's name, which puts it in the first row.
            Assert.True(ekran.IndexOf("lblJednaOcjena \"5\"") < ekran.IndexOf("Marić Dino"), "the grade shows in Emir's row");
            // 4.5 is the first pupil's average over both half-years, (4 + 5) / 2, formatted with
            // the default thread culture's decimal separator.
            Okruzenje.Ekran("prosjekOcjena \"" + 4.5m.ToString(CultureInfo.DefaultThreadCurrentCulture) + "\"");
            lock (okruzenje.Podaci)
            {
                var ocjena = okruzenje.Podaci.Ocjene.Single(o => o.Komentar == "Bravo");
                // The stored grade is for pupil 1, with value 5, second half-year and type 2.
                // Saving also leaves the parent a notification naming the subject and the value.
                Assert.Equal((1, 5, 2, 2), (ocjena.UcenikId, ocjena.Vrijednost, ocjena.Polugodiste, ocjena.VrstaId));
                Assert.Contains(okruzenje.Podaci.Notifikacije, n => n.Korisnik == "roditelj" && n.Poruka.Contains("Matematika: 5"));
            }

            // The parent's grades screen opens on the second half-year and shows the new 5.
            ekran = RoditeljVidi("navigation_grades", "txt_itemOcjene_predmet \"Matematika\"");
            Assert.Contains("drugoPolugodisteToggleBtn \"II polugodište\" [x]", ekran);
            Assert.Contains("TextView \"5\"", ekran);
        }

        // A subject with no teaching units yet still shows the lesson's panel, so its first unit can be added.
        [Fact]
        public void Casovi_PredmetBezJedinicaDobijaPrvuJedinicu()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 0);
            Okruzenje.Ekran("odabirMetodskeJedinice \"Pojam razlomka\"");
            lock (okruzenje.Podaci)
            {
                // Units are cleared after today's lesson has loaded, so tomorrow's lesson fetches
                // an empty unit list.
                okruzenje.Podaci.MetodskeJedinice.Clear();
            }
            Device.Tap("desniCasBtn");
            Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(1) + "\"");
            int toastova = Device.Toasts.Count;
            // Waiting for both the add button and the loader's end ensures the panel is built
            // before the hold attempt. That attempt must be refused because no unit is chosen.
            Okruzenje.Cekaj(() => Device.Screen().Contains("btnDodajMetodskuJedinicu") && !Device.Screen().Contains("casoviFragmentLoader"), "the lesson's panel");
            Device.Tap("odrziCasBtn");
            Okruzenje.Toast("Nije odabrana metodska jedinica", toastova);
            Device.Tap("btnDodajMetodskuJedinicu");
            Device.Type("nazivMetodskeJedinice", "Obim trougla");
            Device.Pick("nastavnaCjelinaSpinner", 1);
            Device.Button("positive");
            Okruzenje.Toast("Uspješno ste dodali metodsku jedinicu", toastova);
        }

        [Fact]
        public void OdrzavanjeCasa_BezJediniceINaVecOdrzanCasJavljaGresku()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 0);
            Okruzenje.Ekran("odabirMetodskeJedinice \"Pojam razlomka\"");
            // Position 0 is the preselected unit, so Check clears it and the hold is refused;
            // checking it again restores it.
            Device.Tap("odabirMetodskeJedinice");
            Device.Check(0);
            Device.Button("positive");
            int toastova = Device.Toasts.Count;
            Device.Tap("odrziCasBtn");
            Okruzenje.Toast("Nije odabrana metodska jedinica", toastova);

            Device.Tap("odabirMetodskeJedinice");
            Device.Check(0);
            Device.Button("positive");
            lock (okruzenje.Podaci)
            {
                Assert.False(Cas(okruzenje, 0).Realizovano);
                // Marking today's lesson held behind the app's back makes the next hold fail with
                // Čas je već održan. The screen then shows the held state but stays on Časovi, and
                // no units are stored on the lesson.
                Cas(okruzenje, 0).Realizovano = true;
            }
            Device.Tap("odrziCasBtn");
            Okruzenje.Toast("Čas je već održan", toastova);
            Okruzenje.Ekran("Čas je održan");
            Assert.Contains("tab_layout [Časovi] | Prisustvo | Ocjene", Device.Screen());
            Assert.Empty(Cas(okruzenje, 0).MetodskeJedinice);

            // The topics fail to load (the server errs on its odd entry): with no topic chosen, a new unit is refused.
            lock (okruzenje.Podaci)
            {
                okruzenje.Podaci.NastavneCjeline.Add(null);
            }
            Device.Tap("desniCasBtn");
            Okruzenje.Ekran("aktivniCasDatumTxt \"" + Dan(1) + "\"");
            Device.Tap("btnDodajMetodskuJedinicu");
            Device.Type("nazivMetodskeJedinice", "Obim trougla");
            // The dialog is confirmed without picking a topic.
            Device.Button("positive");
            Okruzenje.Toast("Niste dobro unijeli podatke", toastova);
        }

        [Fact]
        public void Prisustvo_NeradniDanBezCasova_SviOdsutniSeSpasavaju()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 1);
            Okruzenje.Ekran("lblUcenik \"Marić Dino\"");
            Device.Tap("datumIzvodjenja");
            var praznik = DateTime.Today.AddDays(2);
            // Picking the holiday at offset 2 shows the no-lessons text and no save button.
            Device.Date(praznik.Year, praznik.Month, praznik.Day);
            string ekran = Okruzenje.Ekran("nemateCasovaText");
            Assert.DoesNotContain("unesiPrisustvoBtn", ekran);

            var sutra = DateTime.Today.AddDays(1);
            Device.Tap("datumIzvodjenja");
            Device.Date(sutra.Year, sutra.Month, sutra.Day);
            Okruzenje.Ekran("lblUcenik \"Marić Dino\"");
            Device.Tap("radioButtonOdsutni");
            // Three pieces mean exactly two checked Odsutan buttons, one per pupil.
            Okruzenje.Cekaj(() => Device.Screen().Split("odsutanBtn \"Odsutan\" [x]").Length == 3, "both pupils absent");
            int toastova = Device.Toasts.Count;
            Device.Tap("unesiPrisustvoBtn");
            Okruzenje.Toast("Uspješno snimljeno prisustvo", toastova);
            lock (okruzenje.Podaci)
            {
                var cas = Cas(okruzenje, 1);
                // Both pupils, Ids 1 and 3, get an absence on tomorrow's lesson, compared in Id
                // order.
                Assert.Equal(new[] { 1, 3 }, okruzenje.Podaci.Izostanci.Where(i => i.CasId == cas.Id).Select(i => i.UcenikId).OrderBy(u => u));
            }
        }

        [Fact]
        public void Ocjene_OpisnaOcjenaBezTekstaSeOdbija()
        {
            using var okruzenje = OtvoriOdjeljenje(0, 0);
            // The grade types fail to load (the server errs on its odd entry); the grade still goes to the server.
            lock (okruzenje.Podaci)
            {
                // The null grade type is added before the Ocjene tab opens, so the tab's first
                // load already sees it.
                okruzenje.Podaci.VrsteOcjena.Add(null);
            }
            Device.Pick("tab_layout", 2);
            Okruzenje.Ekran("imePrezimeUcenika \"Marić Dino\"");
            int toastova = Device.Toasts.Count;
            // Row 1 is the second pupil, who has no first-half-year grade. Confirming a
            // descriptive grade with empty text is refused, so the fixture's two grades remain.
            Device.Tap("unesiOcjenuBtn", 1);
            Okruzenje.Ekran("-- dialog --");
            Device.Tap("opisnaOcjenaCheckbox");
            Okruzenje.Ekran("opisnaOcjenaText");
            Device.Button("positive");
            Okruzenje.Toast("Unesite opisnu ocjenu", toastova);
            Assert.Equal(2, okruzenje.Podaci.Ocjene.Count);
            Assert.Contains("nemaOcjenaText \"Nema ocjena\"", Device.Screen());
        }
    }
}
