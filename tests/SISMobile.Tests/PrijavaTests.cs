using System.Globalization;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class PrijavaTests
    {
        private const string Notifikacije = @"{ 'Notifikacije': [
    { 'Id': 1, 'Korisnik': 'roditelj', 'Poruka': 'Nova ocjena', 'Datum': -1 },
    { 'Id': 2, 'Korisnik': 'roditelj', 'Poruka': 'Novi izostanak', 'Datum': -2 },
    { 'Id': 3, 'Korisnik': 'roditelj', 'Poruka': 'Stara', 'Otvorena': true, 'Datum': -3 } ] }";

        [Fact]
        public void KantonPrijavaIzborSkoleGlavniEkranIOdjava_Roditelj()
        {
            using var okruzenje = new Okruzenje(Notifikacije);
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("KantoniActivity");
            Okruzenje.Ekran("8 Kanton Sarajevo | 9 Kanton 10]");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            Okruzenje.Ekran("nazivKantona \"Kanton Sarajevo\"");
            Device.Tap("nazivKantona");
            Okruzenje.Aktivnost("KantoniActivity");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            Okruzenje.Aktivnost("PrijavaActivity");

            Okruzenje.Unesi("roditelj", "kriva");
            Okruzenje.Toast("Pogrešno korisničko ime ili lozinka");
            Okruzenje.Unesi("admin", "tajna4");
            Okruzenje.Toast("Morate biti nastavnik, roditelj ili učenik za pristup aplikaciji");
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);

            Okruzenje.Unesi("roditelj", "tajna1");
            Okruzenje.Ekran("[0 OŠ Prva | 1 OŠ Druga]");
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Aktivnost("MainActivity");
            string ekran = Okruzenje.Ekran("notifCount \"2\"");
            Assert.Contains("nav_header_ime \"Amra Hodžić\"", ekran);
            Assert.Contains("nav_header_email \"amra@skola.ba\"", ekran);
            Assert.Contains("nav_header_skola_ime \"OŠ Prva\"", ekran);
            Assert.Contains("[0 Emir Hodžić | 1 Tarik Hodžić]", ekran);
            Okruzenje.Ekran("VI-1");

            Device.Pick("uceniciSpinner", 1);
            Okruzenje.Ekran("VII-2");

            okruzenje.Pokreni();
            Okruzenje.Aktivnost("MainActivity");
            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            Device.Pick("izborSkole_spinner", 1);
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Ekran("uceniciSpinner \"Lejla Hodžić\" of [0 Lejla Hodžić]");

            Device.Menu("nav_item_odjava");
            Okruzenje.Aktivnost("PrijavaActivity");
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("PrijavaActivity");
        }

        [Fact]
        public void NastavnikVidiOdjeljenjaUMeniju_JezikSeUzimaPriPokretanju()
        {
            using var okruzenje = new Okruzenje("{ 'Korisnici': [ { 'Id': 5, 'KorisnickoIme': 'nastavnica', 'Lozinka': 'tajna5', 'PunoIme': 'Ana Jurić', 'Uloge': [ 'Nastavnik' ], 'Jezik': 1, 'DatumKreiranja': -100 } ], 'Razredi': [ { 'Id': 4, 'SkolaId': 1, 'Naziv': 'IX-4', 'Razrednik': 'nastavnica', 'Predmeti': [ { 'PredmetId': 2, 'Nastavnik': 'nastavnica' } ] } ] }");
            okruzenje.Prijavi("nastavnica", "tajna5");
            Okruzenje.Aktivnost("MainActivity");
            string ekran = Okruzenje.Ekran("[0] \"IX-4\"");
            Assert.Contains("[0] \"IX-4 Historija\"", ekran);
            Assert.Contains("navigation_classes", ekran);

            CultureInfo.DefaultThreadCurrentCulture = null;
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("MainActivity");
            Assert.Equal("hr-BA", CultureInfo.DefaultThreadCurrentCulture.Name);
        }

        [Fact]
        public void BezMrezePrijavaIGlavniEkranJavljajuIzvanmrezniRadAPrijavaNeProlazi()
        {
            using var okruzenje = new Okruzenje();
            okruzenje.Prijavi("ucenik", "tajna2");
            Okruzenje.Aktivnost("MainActivity");
            Device.Online = false;
            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            int toastova = Device.Toasts.Count;
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Toast("Nema internet konekcije", toastova);
            okruzenje.Pokreni();
            Okruzenje.Toast("Uključen je izvanmrežni način rada", toastova);
            Okruzenje.Unesi("ucenik", "tajna2");
            Okruzenje.Toast("Pogrešno korisničko ime ili lozinka", toastova);
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);
            Device.Online = true;
            Device.Tap("prijavaBtn");
            Okruzenje.Aktivnost("MainActivity");
        }
    }
}
