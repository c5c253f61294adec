using System;
using System.IO;
using System.Linq;
using Android.Host;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using SISMobileAndroid.Auth;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SISMobile.Tests
{
    /// <summary>
    /// What a test needs before the app runs: the server stand-in on a loopback port with the test's
    /// seed, every canton pointed at it, an empty data folder ($HOME) and the device online.
    /// </summary>
    public sealed class Okruzenje : IDisposable
    {
        // Two schools; the parent's pupils are in classes 1 and 2 (school 1) and 3 (school 2); the teacher
        // teaches classes 1 and 2 and leads class 1; the pupil user is in class 1.
        public const string Seed = @"{
  'Uloge': [ { 'Id': 1, 'Naziv': 'Roditelj' }, { 'Id': 2, 'Naziv': 'Ucenik' }, { 'Id': 3, 'Naziv': 'Nastavnik' }, { 'Id': 4, 'Naziv': 'Administrator' } ],
  'Skole': [ { 'Id': 1, 'Naziv': 'OŠ Prva' }, { 'Id': 2, 'Naziv': 'OŠ Druga' } ],
  'Predmeti': [ { 'Id': 1, 'Naziv': 'Matematika' }, { 'Id': 2, 'Naziv': 'Historija' } ],
  'Korisnici': [
    { 'Id': 1, 'KorisnickoIme': 'roditelj', 'Lozinka': 'tajna1', 'PunoIme': 'Amra Hodžić', 'Email': 'amra@skola.ba', 'Uloge': [ 'Roditelj' ], 'Djeca': [ 1, 4, 2 ], 'DatumKreiranja': -100 },
    { 'Id': 2, 'KorisnickoIme': 'ucenik', 'Lozinka': 'tajna2', 'PunoIme': 'Dino Marić', 'Email': 'dino@skola.ba', 'Uloge': [ 'Ucenik' ], 'UcenikId': 3, 'DatumKreiranja': -100 },
    { 'Id': 3, 'KorisnickoIme': 'nastavnik', 'Lozinka': 'tajna3', 'PunoIme': 'Senad Kovač', 'Email': 'senad@skola.ba', 'Uloge': [ 'Nastavnik' ], 'DatumKreiranja': -100 },
    { 'Id': 4, 'KorisnickoIme': 'admin', 'Lozinka': 'tajna4', 'PunoIme': 'Admin', 'Email': 'admin@skola.ba', 'Uloge': [ 'Administrator' ], 'DatumKreiranja': -100 }
  ],
  'Ucenici': [
    { 'Id': 1, 'RazredId': 1, 'Ime': 'Emir', 'Prezime': 'Hodžić' },
    { 'Id': 2, 'RazredId': 3, 'Ime': 'Lejla', 'Prezime': 'Hodžić' },
    { 'Id': 3, 'RazredId': 1, 'Ime': 'Dino', 'Prezime': 'Marić' },
    { 'Id': 4, 'RazredId': 2, 'Ime': 'Tarik', 'Prezime': 'Hodžić' }
  ],
  'Razredi': [
    { 'Id': 1, 'SkolaId': 1, 'Naziv': 'VI-1', 'Razrednik': 'nastavnik', 'Predmeti': [ { 'PredmetId': 1, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 1, 'Redni': 1, 'Od': '08:00', 'Do': '08:45' } ] },
    { 'Id': 2, 'SkolaId': 1, 'Naziv': 'VII-2', 'Predmeti': [ { 'PredmetId': 1, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 1, 'Redni': 2, 'Od': '08:50', 'Do': '09:35' } ] },
    { 'Id': 3, 'SkolaId': 2, 'Naziv': 'III-2', 'Predmeti': [ { 'PredmetId': 2, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 2, 'Redni': 2, 'Od': '08:50', 'Do': '09:35' } ] }
  ]
}";

        private readonly string folder;
        private bool pokrenuta;

        public WebApplication Server { get; }

        public string ApiUrl { get; }

        /// <summary>Starts the server with the base seed and the test's own data (its arrays are added to the base's).</summary>
        public Okruzenje(string dodatak = null)
        {
            Device.Uninstall();
            folder = Directory.CreateTempSubdirectory("sis").FullName;
            Environment.SetEnvironmentVariable("HOME", folder);
            Configuration.LocalDbPath = Path.Combine(folder, "sis_database.db3");
            var seed = JObject.Parse(Seed);
            if (dodatak != null)
            {
                seed.Merge(JObject.Parse(dodatak), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            }
            Server = SisApi.SisServer.StartAsync("http://127.0.0.1:0", seed.ToString()).GetAwaiter().GetResult();
            ApiUrl = Server.Urls.First() + "/api";
            foreach (var kanton in Configuration.Kantoni)
            {
                kanton.Url = ApiUrl;
            }
            Configuration.OdabraniKanton = Configuration.Kantoni[8];
            Device.Online = true;
        }

        public SisApi.Podaci Podaci
        {
            get { return SisApi.SisServer.Data(Server); }
        }

        /// <summary>Starts the app as a user does (its launcher activity) and returns what changed.</summary>
        public string Pokreni()
        {
            pokrenuta = true;
            return Device.Start(typeof(Configuration).Assembly);
        }

        /// <summary>From a first start: chooses Kanton Sarajevo and logs in; returns what the login did.</summary>
        public string Prijavi(string korisnickoIme, string lozinka)
        {
            Pokreni();
            Aktivnost("KantoniActivity");
            Device.Pick("spinner", 8);
            Device.Tap("nastaviBtn");
            return Unesi(korisnickoIme, lozinka);
        }

        /// <summary>Logs in as Prijavi does and goes on past the choice of school to the main screen.</summary>
        public void PrijaviUSkolu(string korisnickoIme, string lozinka)
        {
            Prijavi(korisnickoIme, lozinka);
            Aktivnost("IzborSkoleActivity");
            Device.Tap("izborSkole_nastavi_btn");
            Aktivnost("MainActivity");
        }

        /// <summary>On the login screen (also after a logout): types the user and password and taps Prijava; returns what the login did.</summary>
        public static string Unesi(string korisnickoIme, string lozinka)
        {
            Aktivnost("PrijavaActivity");
            Device.Type("korisnickoImeEditText", korisnickoIme);
            Device.Type("lozinkaEditText", lozinka);
            return Device.Tap("prijavaBtn");
        }

        /// <summary>Waits (up to fifteen seconds) until the condition holds.</summary>
        public static void Cekaj(Func<bool> uslov, string sta)
        {
            for (int i = 0; i < 150 && !uslov(); i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Null(Device.Crash);
            Assert.True(uslov(), "Not shown: " + sta + "\n" + Device.Screen());
        }

        /// <summary>Waits until the screen shows the text; returns the screen.</summary>
        public static string Ekran(string tekst)
        {
            Cekaj(() => Device.Screen().Contains(tekst), tekst);
            return Device.Screen();
        }

        /// <summary>Waits until the activity of that type is on the screen.</summary>
        public static void Aktivnost(string ime)
        {
            Cekaj(() => Device.CurrentActivity?.GetType().Name == ime, ime);
        }

        /// <summary>Waits until a toast with that text has been shown since the given count of toasts.</summary>
        public static void Toast(string tekst, int od = 0)
        {
            Cekaj(() => Device.Toasts.Skip(od).Contains(tekst), "toast " + tekst);
        }

        public void Dispose()
        {
            Device.Online = true;
            // An open hub connection would hold the server's stop for its whole timeout.
            Server.StopAsync(new System.Threading.CancellationTokenSource(1000).Token).GetAwaiter().GetResult();
            if (pokrenuta)
            {
                Assert.Null(Device.Crash);
            }
        }
    }
}
