using System;
using System.Globalization;
using System.Linq;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class KalendarTests
    {
        // Days of this month: an event day and a non-working day of school 1 (after today in the first half, before it in the second).
        private static readonly DateTime Danas = DateTime.Today;
        private static readonly DateTime DanDogadjaja = Danas.AddDays(Danas.Day <= 15 ? 3 : -3);
        private static readonly DateTime NeradniDan = Danas.AddDays(Danas.Day <= 15 ? 5 : -5);

        private static readonly string Podaci = @"{
  'Razredi': [ { 'Id': 5, 'SkolaId': 1, 'Naziv': 'VIII-3' } ],
  'Dogadjaji': [
    { 'Id': 1, 'SkolaId': 1, 'Naziv': 'Sportski dan', 'Datum': @D, 'Od': '09:00' },
    { 'Id': 2, 'SkolaId': 1, 'RazredId': 1, 'Naziv': 'Roditeljski sastanak', 'Datum': @D, 'Od': '17:00' },
    { 'Id': 3, 'SkolaId': 1, 'RazredId': 5, 'Naziv': 'Sastanak VIII-3', 'Datum': @D },
    { 'Id': 4, 'SkolaId': 2, 'Naziv': 'Izlet druge škole', 'Datum': @D } ],
  'NeradniDani': [ { 'SkolaId': 1, 'Naziv': 'Praznik', 'Datum': @N } ] }"
            .Replace("@D", ((DanDogadjaja - Danas).Days).ToString()).Replace("@N", ((NeradniDan - Danas).Days).ToString());

        // The screen with each line trimmed, so that a day's entries read "Naziv\nOpis".
        private static string Ekran(string tekst)
        {
            Okruzenje.Cekaj(() => Cisto().Contains(tekst), tekst);
            return Cisto();
        }

        private static string Cisto()
        {
            return string.Join("\n", Device.Screen().Split('\n').Select(l => l.Trim()));
        }

        private static string Mjesec(DateTime datum)
        {
            return "PageView < " + datum.ToString("MMMM yyyy", CultureInfo.DefaultThreadCurrentCulture) + " >";
        }

        // The key as a tapped notification gives it: MainActivity started again with the extra "fragment" = "kalendar".
        private static void OtvoriKljucKalendar()
        {
            var intent = Device.CurrentActivity.Intent;
            intent.PutExtra("fragment", "kalendar");
            Device.Start(intent);
        }

        // Waits until the day shows as one with entries (its month loaded), then taps it.
        private static void Dodirni(int dan)
        {
            Okruzenje.Cekaj(() => Cisto().Split('\n', ' ').Contains(dan + "*"), dan + "*");
            Device.Tap(dan + "*");
        }

        [Fact]
        public void Roditelj_KalendarPokazujeMjesecDaneIDrugiMjesecSaServera()
        {
            using var okruzenje = new Okruzenje(Podaci);
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            Device.Menu("navigation_calendar");
            string ekran = Ekran("Matematika\nVII-2, 08:50");
            Assert.Contains(Mjesec(Danas) + "\n", ekran);
            Assert.Contains("[" + Danas.Day + "*]", ekran);
            Assert.Contains("Matematika\nVI-1, 08:00", ekran);

            Dodirni(DanDogadjaja.Day);
            ekran = Ekran("Sportski dan\nCijela škola\nRoditeljski sastanak\nVI-1");
            Assert.Contains("Matematika\nVI-1, 08:00\nMatematika\nVII-2, 08:50\nSportski dan", ekran);
            Assert.DoesNotContain("VIII-3", ekran);
            Assert.DoesNotContain("Izlet druge škole", ekran);

            Dodirni(NeradniDan.Day);
            ekran = Ekran("Praznik\nNeradni dan");
            Assert.DoesNotContain("Matematika", ekran);

            // An entry the server gets only now shows once the other month is shown (in August the next is out of the school year).
            DateTime drugi = new DateTime(Danas.Year, Danas.Month, 1).AddMonths(Danas.Month == 8 ? -1 : 1);
            okruzenje.Podaci.Dogadjaji.Add(new SisApi.Dogadjaj { Id = 9, SkolaId = 1, Naziv = "Zimski izlet", Datum = drugi });
            Device.Tap(Danas.Month == 8 ? "<" : ">");
            Ekran(Mjesec(drugi) + "\n");
            Dodirni(1);
            Ekran("Zimski izlet\nCijela škola");

            Device.Tap(Danas.Month == 8 ? ">" : "<");
            Ekran(Mjesec(Danas) + "\n");
            Dodirni(DanDogadjaja.Day);
            Ekran("Sportski dan\nCijela škola");
        }

        [Fact]
        public void Nastavnik_KalendarPokazujeSvojeCasove_KljucKalendarOtvaraIstiKalendar()
        {
            using var okruzenje = new Okruzenje(Podaci);
            okruzenje.PrijaviUSkolu("nastavnik", "tajna3");
            Device.Menu("navigation_calendar");
            string ekran = Ekran("Matematika\nVII-2, 08:50");
            Assert.Contains(Mjesec(Danas) + "\n", ekran);
            Assert.Contains("Matematika\nVI-1, 08:00", ekran);
            Assert.DoesNotContain("III-2", ekran);

            OtvoriKljucKalendar();
            ekran = Ekran("ScrollView calendarHolder\n" + Mjesec(Danas));
            Assert.Contains("== MainActivity: Kalendar ==", ekran);
            Assert.Contains("navigation_calendar \"Kalendar\" [selected]", Ekran("Matematika\nVI-1, 08:00"));
        }

        // KalendarFragment selects the calendar tab and pops the entry that selecting adds: a parent's bar must have that tab.
        [Fact]
        public void Roditelj_KljucKalendarOtvaraKalendar()
        {
            using var okruzenje = new Okruzenje(Podaci);
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            OtvoriKljucKalendar();
            Ekran("ScrollView calendarHolder\n" + Mjesec(Danas));
            Dodirni(DanDogadjaja.Day);
            Ekran("Roditeljski sastanak\nVI-1");
        }
    }
}
