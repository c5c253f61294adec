/*
 * These xUnit tests drive the app's parent-registration flow through simulated screens, starting
 * from one seeded student. Each test opens an Okruzenje seeded with Ucenik and disposes it with
 * using. Device types, taps and scans by view name, and Okruzenje names the expected activity,
 * toast or screen text after each step. Both tests pass through the SIS code and EID check before
 * reaching the account form.
 */
using System.Linq;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class RegistracijaTests
    {
        /// <summary>
        /// The one seeded student has Id 5, which the tests later expect as the linked child and as
        /// the intent extra; its ten-character SisKod and its EID are what the check step accepts.
        /// </summary>
        private const string Ucenik = "{ 'Ucenici': [ { 'Id': 5, 'RazredId': 2, 'Ime': 'Tarik', 'Prezime': 'Begić', 'EID': '1203004123456', 'SisKod': 'SIS-4711AB' } ] }";

        /// <summary>
        /// Walks from KantoniActivity, picking spinner item 8, through PrijavaActivity to
        /// RegistracijaActivity; the caller owns and disposes the returned environment.
        /// </summary>
        private static Okruzenje NaRegistraciji()
        {
            var okruzenje = new Okruzenje(Ucenik);
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("KantoniActivity");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            Okruzenje.Aktivnost("PrijavaActivity");
            Device.Tap("registracijaBtn");
            Okruzenje.Aktivnost("RegistracijaActivity");
            return okruzenje;
        }

        /// <summary>
        /// Fills username, password, confirmation and a fixed full name, in that order.
        /// </summary>
        private static void Popuni(string korisnickoIme, string lozinka, string potvrda)
        {
            Device.Type("editTextKorisnickoIme", korisnickoIme);
            Device.Type("editTextLozinka", lozinka);
            Device.Type("editTextPotvrdiLozinku", potvrda);
            Device.Type("editTextIme", "Nermina Begić");
        }

        [Fact]
        public void KriviKodOdbijen_PravimRoditeljKreiraRacunPrijavljujeSeIVidiUcenika()
        {
            using var okruzenje = NaRegistraciji();
            Device.Type("sisKod", "SIS-4711XY");
            Device.Type("eID", "1203004123456");
            Device.Tap("provjeraBtn");
            // A code differing only in its last two characters is refused, and the screen stays on
            // registration.
            Okruzenje.Toast("Pogrešan !");
            Assert.Equal("RegistracijaActivity", Device.CurrentActivity.GetType().Name);
            Device.Type("sisKod", "SIS-4711AB");
            Device.Tap("provjeraBtn");
            Okruzenje.Aktivnost("RegistracijaRoditeljaActivity");

            Popuni("roditelj", "lozinka7", "lozinka7");
            Device.Tap("kreirajRoditeljaBtn");
            // The first username is refused, so only the username is retyped below; the passwords
            // typed earlier are kept.
            Okruzenje.Toast("Korisničko ime je zauzeto");
            Device.Type("editTextKorisnickoIme", "begic");
            Device.Tap("kreirajRoditeljaBtn");
            Okruzenje.Toast("Korisnički račun je kreiran");
            Okruzenje.Aktivnost("PrijavaActivity");
            // The new account lists student 5 as its only child.
            Assert.Equal(new[] { 5 }, okruzenje.Podaci.Korisnici.Single(k => k.KorisnickoIme == "begic").Djeca);

            Okruzenje.Unesi("begic", "lozinka7");
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("uceniciSpinner \"Tarik Begić\" of [0 Tarik Begić]");
        }

        [Fact]
        public void SkeniranKodKraciOdDesetOdbijen_PravimOtvaraFormuKojaTraziIsteLozinke()
        {
            using var okruzenje = NaRegistraciji();
            // A six-character scan fills sisKod as shown but fails the ten-character length check.
            Device.Scan("SIS-47");
            Okruzenje.Ekran("sisKod \"SIS-47\"");
            Device.Tap("provjeraBtn");
            Okruzenje.Toast("Aktivaciski kod  mora biti duzine 10 karaktera!");
            Device.Scan("SIS-4711AB");
            Device.Type("eID", "1203004123456");
            Device.Tap("provjeraBtn");
            Okruzenje.Aktivnost("RegistracijaRoditeljaActivity");
            // A default of 0 here would mean no ucenikId was passed.
            Assert.Equal(5, Device.CurrentActivity.Intent.GetIntExtra("ucenikId", 0));

            Popuni("begic", "lozinka7", "lozinka8");
            // Mismatched passwords keep the create button disabled.
            Okruzenje.Ekran("kreirajRoditeljaBtn \"Kreiraj račun\" [disabled]");
            Device.Type("editTextPotvrdiLozinku", "lozinka7");
            Assert.DoesNotContain("[disabled]", Okruzenje.Ekran("editTextIme"));
        }
    }
}
