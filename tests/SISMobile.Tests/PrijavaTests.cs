/*
 * Covers login and start-up: canton choice, password and role checks, school choice, the main
 * screen's header and pupils, a restart that keeps the login, and logout. It also covers failures
 * from a refused token, missing data, a lost server session and no network. Most tests use the
 * default server data through Okruzenje. One test points a canton's URL at a small local ASP.NET
 * Core server that answers only the two token calls. Where Toast gets a second argument, it is the
 * toast count taken before the action being checked.
 */
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Activities.Main;
using Xunit;

namespace SISMobile.Tests
{
    public class PrijavaTests
    {
        /// <summary>
        /// Two of the parent's notifications are unopened and one has Otvorena true, so the badge
        /// later shows 2.
        /// </summary>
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
            // Waits until the canton spinner is filled before item 8 is picked.
            Okruzenje.Ekran("8 Kanton Sarajevo | 9 Kanton 10]");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            Okruzenje.Ekran("nazivKantona \"Kanton Sarajevo\"");
            // Tapping the canton name on the next screen goes back to the canton list, and the
            // same pick must lead on to PrijavaActivity.
            Device.Tap("nazivKantona");
            Okruzenje.Aktivnost("KantoniActivity");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            Okruzenje.Aktivnost("PrijavaActivity");

            // A wrong password, and an admin account whose role the app refuses, each leave the
            // user on PrijavaActivity with its own toast.
            Okruzenje.Unesi("roditelj", "kriva");
            Okruzenje.Toast("Pogrešno korisničko ime ili lozinka");
            Okruzenje.Unesi("admin", "tajna4");
            Okruzenje.Toast("Morate biti nastavnik, roditelj ili učenik za pristup aplikaciji");
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);

            Okruzenje.Unesi("roditelj", "tajna1");
            Okruzenje.Ekran("[0 OŠ Prva | 1 OŠ Druga]");
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Aktivnost("MainActivity");
            // The badge waits for the two unopened notifications; the header and spinner then hold
            // the parent's data for school index 0.
            string ekran = Okruzenje.Ekran("notifCount \"2\"");
            Assert.Contains("nav_header_ime \"Amra Hodžić\"", ekran);
            Assert.Contains("nav_header_email \"amra@skola.ba\"", ekran);
            Assert.Contains("nav_header_skola_ime \"OŠ Prva\"", ekran);
            Assert.Contains("[0 Emir Hodžić | 1 Tarik Hodžić]", ekran);
            Okruzenje.Ekran("VI-1");

            Device.Pick("uceniciSpinner", 1);
            Okruzenje.Ekran("VII-2");

            // Pokreni restarts with the login kept, so the app must open MainActivity directly.
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("MainActivity");
            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            Okruzenje.Ekran("[0 OŠ Prva | 1 OŠ Druga]");
            Device.Pick("izborSkole_spinner", 1);
            Device.Tap("izborSkole_nastavi_btn");
            // School index 1 has a single pupil of this parent.
            Okruzenje.Ekran("uceniciSpinner \"Lejla Hodžić\" of [0 Lejla Hodžić]");

            Device.Menu("nav_item_odjava");
            Okruzenje.Aktivnost("PrijavaActivity");
            // After logout, a restart must stay on the login screen.
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("PrijavaActivity");
        }

        [Fact]
        public void NastavnikVidiOdjeljenjaUMeniju_JezikSeUzimaPriPokretanju()
        {
            // The teacher's Jezik 1 becomes hr-BA on restart. Class IX-4, whose subject 2 the user
            // teaches, appears in the menu both alone and with the subject's name.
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
        public void PrijavaBezSkolaIliSGreskomListeSkolaOstajeNaPrijavi()
        {
            using var okruzenje = new Okruzenje(@"{ 'Ucenici': [ { 'Id': 6, 'RazredId': 99, 'Ime': 'Ena', 'Prezime': 'Kapić' } ], 'Korisnici': [
    { 'Id': 6, 'KorisnickoIme': 'bezdjece', 'Lozinka': 'tajna6', 'Uloge': [ 'Roditelj' ], 'DatumKreiranja': -100 },
    { 'Id': 7, 'KorisnickoIme': 'kapic', 'Lozinka': 'tajna7', 'Uloge': [ 'Roditelj' ], 'Djeca': [ 6 ], 'DatumKreiranja': -100 } ] }");
            okruzenje.Prijavi("bezdjece", "tajna6");
            Okruzenje.Toast("Nismo uspjeli dohvatiti Vaše korisničke podatke u izvanmrežnom načinu rada");
            Okruzenje.Toast("Nemate pristup");
            // The pupil's class is gone, so the server answers the school list with an error.
            Okruzenje.Unesi("kapic", "tajna7");
            Okruzenje.Toast("Neuspješna prijava");
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void OdbijenTokenZaUloguJavljaNeuspjesnuPrijavu()
        {
            using var okruzenje = new Okruzenje();
            // A server that accepts the password but then refuses the token.
            using var server = WebApplication.Create();
            // Port 0 lets the system choose a free port, and after StartAsync, Urls.First() gives
            // the address actually bound.
            server.Urls.Add("http://127.0.0.1:0");
            server.MapPost("/api/korisnici/{ki}/tokeni/provjerilozinku", () => new { Items = new[] { new { Id = 2, Naziv = "Ucenik" } } });
            server.MapPost("/api/korisnici/{ki}/tokeni", () => Results.Text("Greška na serveru", statusCode: 500));
            server.StartAsync().GetAwaiter().GetResult();
            // Canton 8's URL is pointed at this server, with its /api prefix, only after the
            // server has started and its port is known.
            Configuration.Kantoni[8].Url = server.Urls.First() + "/api";
            // The password check offers the role Ucenik, but the token call answers 500, so login
            // must fail and stay on PrijavaActivity.
            okruzenje.Prijavi("ucenik", "tajna2");
            Okruzenje.Toast("Neuspješna prijava");
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);
        }

        [Fact]
        public void GlavniEkranBezOdabraneSkole_BezUcenikaUSkoli_IzborSkoleBezOdgovora()
        {
            using var okruzenje = new Okruzenje();
            okruzenje.Prijavi("roditelj", "tajna1");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            // As a tapped notification starts it: no school given, and none chosen yet.
            var namjera = Device.CurrentActivity.Intent;
            // Copies uloga and korisnik from the school choice screen's intent and leaves out the
            // school; the screen then warns and lists all three of the parent's pupils.
            Device.Start(new Intent(Application.Context, typeof(MainActivity)).PutExtra("uloga", namjera.GetStringExtra("uloga")).PutExtra("korisnik", namjera.GetStringExtra("korisnik")));
            Okruzenje.Toast("Greška u podacima");
            Okruzenje.Ekran("[0 Emir Hodžić | 1 Tarik Hodžić | 2 Lejla Hodžić]");

            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Aktivnost("IzborSkoleActivity");
            Okruzenje.Ekran("[0 OŠ Prva | 1 OŠ Druga]");
            // Continuing without picking a school keeps item 0.
            Device.Tap("izborSkole_nastavi_btn");
            Okruzenje.Ekran("nav_header_skola_ime \"OŠ Prva\"");
            // The parent's pupils at the chosen school are no longer theirs.
            lock (okruzenje.Podaci)
            {
                // Only pupil 2 stays the parent's, so after the restart the spinner for the chosen
                // school is empty.
                okruzenje.Podaci.Korisnici.First(k => k.KorisnickoIme == "roditelj").Djeca.RemoveAll(d => d != 2);
            }
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Ekran("Spinner uceniciSpinner \"\" of []");

            // The server has forgotten the login, so it refuses the school list.
            lock (okruzenje.Podaci)
            {
                // Clearing the server's stored tokens, under the same lock as the data, ends the
                // app's session on the server.
                okruzenje.Server.Services.GetRequiredService<SisApi.Stanje>().Tokeni.Clear();
            }
            int toastova = Device.Toasts.Count;
            Device.Menu("nav_item_izbor_skole");
            Okruzenje.Toast("Pokušajte ponovo", toastova);
            Device.Tap("izborSkole_nastavi_btn");
            // With no school list loaded, continuing only warns and keeps the user on
            // IzborSkoleActivity.
            Okruzenje.Toast("Morate odabrati školu da bi nastavili dalje.", toastova);
            Assert.Equal("IzborSkoleActivity", Device.CurrentActivity.GetType().Name);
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
            // Offline, continuing from school choice returns to MainActivity with a no-connection
            // toast.
            Okruzenje.Aktivnost("MainActivity");
            Okruzenje.Toast("Nema internet konekcije", toastova);
            okruzenje.Pokreni();
            Okruzenje.Toast("Uključen je izvanmrežni način rada", toastova);
            // After the offline restart, logging in fails with the wrong-credentials toast. Once
            // online again, a tap on prijavaBtn with the same filled-in fields logs in.
            Okruzenje.Unesi("ucenik", "tajna2");
            Okruzenje.Toast("Pogrešno korisničko ime ili lozinka", toastova);
            Assert.Equal("PrijavaActivity", Device.CurrentActivity.GetType().Name);
            Device.Online = true;
            Device.Tap("prijavaBtn");
            Okruzenje.Aktivnost("MainActivity");
        }
    }
}
