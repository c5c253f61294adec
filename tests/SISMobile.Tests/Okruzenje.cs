using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using SISMobileAndroid.Auth;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SISMobile.Tests
{
    /// <summary>
    /// What a test needs before the app runs: the server stand-in on a loopback port with the test's
    /// seed, every canton pointed at it, an empty data folder and the device online.
    /// </summary>
    public sealed class Okruzenje : IDisposable
    {
        public const string Seed = @"{
  'Uloge': [ { 'Id': 1, 'Naziv': 'Roditelj' }, { 'Id': 2, 'Naziv': 'Ucenik' }, { 'Id': 3, 'Naziv': 'Nastavnik' }, { 'Id': 4, 'Naziv': 'Administrator' } ],
  'Skole': [ { 'Id': 1, 'Naziv': 'OŠ Prva' }, { 'Id': 2, 'Naziv': 'OŠ Druga' } ],
  'Predmeti': [ { 'Id': 1, 'Naziv': 'Matematika' }, { 'Id': 2, 'Naziv': 'Historija' } ],
  'Korisnici': [
    { 'Id': 1, 'KorisnickoIme': 'roditelj', 'Lozinka': 'tajna1', 'PunoIme': 'Amra Hodžić', 'Email': 'amra@skola.ba', 'Uloge': [ 'Roditelj' ], 'Djeca': [ 1, 2 ] },
    { 'Id': 2, 'KorisnickoIme': 'ucenik', 'Lozinka': 'tajna2', 'PunoIme': 'Emir Hodžić', 'Email': 'emir@skola.ba', 'Uloge': [ 'Ucenik' ], 'UcenikId': 1 },
    { 'Id': 3, 'KorisnickoIme': 'nastavnik', 'Lozinka': 'tajna3', 'PunoIme': 'Senad Kovač', 'Email': 'senad@skola.ba', 'Uloge': [ 'Nastavnik' ] },
    { 'Id': 4, 'KorisnickoIme': 'admin', 'Lozinka': 'tajna4', 'PunoIme': 'Admin', 'Email': 'admin@skola.ba', 'Uloge': [ 'Administrator' ] }
  ],
  'Ucenici': [
    { 'Id': 1, 'RazredId': 1, 'Ime': 'Emir', 'Prezime': 'Hodžić' },
    { 'Id': 2, 'RazredId': 2, 'Ime': 'Lejla', 'Prezime': 'Hodžić' }
  ],
  'Razredi': [
    { 'Id': 1, 'SkolaId': 1, 'Naziv': 'VI-1', 'Razrednik': 'nastavnik', 'Predmeti': [ { 'PredmetId': 1, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 1, 'Redni': 1, 'Od': '08:00', 'Do': '08:45' } ] },
    { 'Id': 2, 'SkolaId': 2, 'Naziv': 'III-2', 'Predmeti': [ { 'PredmetId': 2, 'Nastavnik': 'nastavnik' } ], 'Raspored': [ { 'PredmetId': 2, 'Redni': 2, 'Od': '08:50', 'Do': '09:35' } ] }
  ]
}";

        private readonly string folder;

        public WebApplication Server { get; }

        public string ApiUrl { get; }

        public Okruzenje(string seed = Seed)
        {
            folder = Directory.CreateTempSubdirectory("sis").FullName;
            Environment.SetEnvironmentVariable("HOME", folder);
            Configuration.LocalDbPath = Path.Combine(folder, "sis_database.db3");
            Server = SisApi.SisServer.StartAsync("http://127.0.0.1:0", seed.Replace('\'', '"')).GetAwaiter().GetResult();
            ApiUrl = Server.Urls.First() + "/api";
            foreach (var kanton in Configuration.Kantoni)
            {
                kanton.Url = ApiUrl;
            }
            Configuration.OdabraniKanton = Configuration.Kantoni[8];
            Android.Host.Device.Online = true;
        }

        public void Dispose()
        {
            Android.Host.Device.Online = true;
            Server.StopAsync().GetAwaiter().GetResult();
            Directory.Delete(folder, true);
        }
    }
}
