/*
 * Wraps one sqlite-net connection to the local database file, used to cache API responses offline
 * and to remember the signed-in user, token, canton and school. The constructor opens the file and
 * makes sure every table exists; each method then inserts or reads rows, and reads return the last
 * row in table order, which is the most recent insert. Nearly every method closes the connection
 * before returning, so one instance serves a single operation and a new SQLiteConfig is needed for
 * the next.
 */
using Android.Widget;
using RestSharp;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.SQLite;
using SQLite;
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;

namespace SISMobileAndroid.Auth
{
    public class SQLiteConfig       
    {
        public SQLiteConnection connection { get; set; }


        /// <summary>
        /// CreateTable only creates a table that is missing, so reopening an existing database
        /// keeps its rows.
        /// </summary>
        public SQLiteConfig()
        {
            connection = new SQLiteConnection(Configuration.LocalDbPath);
            connection.CreateTable<SifarnikModel>();
            connection.CreateTable<Kanton>();
            connection.CreateTable<TokenOffline>();
            connection.CreateTable<TokenString>();
            connection.CreateTable<Vlasnik>();
            connection.CreateTable<Offline>();
        }

        /// <summary>
        /// Stores the raw JSON body with the request's resource path, HTTP method and the current
        /// local time, so that GetByUrl can later return it by path.
        /// </summary>
        public void SnimiZahtjevULokalnuBazu(string response, RestRequest zahtjev)
        {
            connection.CreateTable<Offline>();
            var offline = new Offline
            {
                DatumSnimanja = DateTime.Now,
                UrlZahtjeva = zahtjev.Resource,
                Method = zahtjev.Method,
                ResultContentJson = response,
            };

            connection.Insert(offline);
            connection.Close();
        }

        /// <summary>
        /// A request matches only when both its resource path and its method equal one entry in
        /// BlackList.Lista; the same path with another method does not match.
        /// </summary>
        public bool ZahtjevUBlackListi(RestRequest zahtjev)
        {
            return BlackList.Lista.Any(x => x.Url == zahtjev.Resource && x.Method == zahtjev.Method);
        }

        public string GetByUrl(string url)
        {
            // Matches on the resource path alone, so cached bodies for one path under different
            // methods are not told apart.
            var query = connection.Table<Offline>().Where(s => s.UrlZahtjeva == url);
            if (query != null && query.Count() > 0)
            {
                // Several cached rows can exist for one path; the last and newest one is returned.
                var rezultat = query.LastOrDefault();
                return rezultat.ResultContentJson;
            }
            connection.Close();
            return null;
        }

        /// <summary>
        /// Saves an owner row and then a token row pointing at it through VlasnikId; earlier rows
        /// are kept, and GetKorisnikAuth picks the latest valid one.
        /// </summary>
        public void ZapamtiTokenKorisnika(TokenModel tokenModel, KorisnikTokenModel korisnikTokenModel)
        {
            connection.CreateTable<Vlasnik>();
            // DatumKreiranja is cast to DateTime, so this throws when the source has no creation
            // date.
            var vlasnik = new Vlasnik
            {
                KorisnickoIme = korisnikTokenModel.KorisnickoIme,
                Email = korisnikTokenModel.Email,
                TrenutnaUlogaId = korisnikTokenModel.TrenutnaUlogaId,
                PunoIme = korisnikTokenModel.PunoIme,
                DatumKreiranja = (DateTime)korisnikTokenModel.DatumKreiranja,
                Onemogucen = korisnikTokenModel.Onemogucen,
                SlikaProfilaDokumentId = korisnikTokenModel.SlikaProfilaDokumentId,
                Jezik = korisnikTokenModel.Jezik,
                SkolaRetroaktivniUnosOcjena = korisnikTokenModel.SkolaRetroaktivniUnosOcjena           
            };

            // The owner must be inserted before the token is built, because its Id is read into
            // VlasnikId afterwards.
            connection.Insert(vlasnik);

            connection.CreateTable<TokenOffline>();
            var token = new TokenOffline
            {
                DatumKreiranja = tokenModel.DatumKreiranja,
                DatumIsteka = tokenModel.DatumIsteka,
                PosljednjiIp = tokenModel.PosljednjiIp,
                DatumZadnjeAkcije = tokenModel.DatumZadnjeAkcije,
                Tip = tokenModel.Tip,
                UlogaId = tokenModel.UlogaId,
                Uloga = tokenModel.Uloga,
                FrontendModul = tokenModel.FrontendModul,
                FrontendModulNaslov = tokenModel.FrontendModulNaslov,
                VlasnikId = vlasnik.Id,
                Vlasnik = vlasnik
            };

            connection.Insert(token);

            connection.Close();
        }

        /// <summary>
        /// Pairs each token with its owner through VlasnikId = Id, keeps only tokens whose
        /// DatumIsteka is still in the future, and returns the last of them with Vlasnik filled
        /// from the joined owner row. For example, with one token that expired yesterday and one
        /// that expires tomorrow, only the second is returned; if every token has expired the
        /// result is null.
        /// </summary>
        public TokenOffline GetKorisnikAuth()
        {
            var selectQuery = connection.Table<TokenOffline>()
                                        .Join(connection.Table<Vlasnik>
                                              (), s => s.VlasnikId, p => p.Id, (s, p) => new { s, p })
                                        .Where(b => DateTime.Now < b.s.DatumIsteka)
                                        .Select(b => new { b.s, b.p });
            if(selectQuery != null)
            {
                var rezultat = selectQuery.LastOrDefault();
                if (rezultat != null)
                {
                    var tokenRezultat = rezultat.s;
                    tokenRezultat.Vlasnik = rezultat.p;

                    connection.Close();
                    return tokenRezultat;
                }
            }
            connection.Close();
            return null;
        }

        /// <summary>
        /// Changes the language of the first owner row with the given username inside a
        /// transaction; an unknown username changes nothing.
        /// </summary>
        public void UpdateJezik(int jezikId, string korIme)
        {
            var query = connection.Table<Vlasnik>().Where(c => c.KorisnickoIme == korIme);
            if (query != null)
            {
                var vlasnik = query.FirstOrDefault();
                if(vlasnik != null)
                {
                    vlasnik.Jezik = jezikId;
                    connection.BeginTransaction();
                    connection.Update(vlasnik);
                    connection.Commit();
                }             
            }
            connection.Dispose();
            connection.Close();
        }

        /// <summary>
        /// Adds a new row holding the raw token, role and user JSON; GetTokenString later returns
        /// the latest of these rows.
        /// </summary>
        public void ZapamtiToken(string token, string uloga, string korisnik)
        {
            var tokenString = new TokenString
            {
                Token = token,
                Uloga = uloga,
                KorisnikJson = korisnik
            };

            connection.Insert(tokenString);
            connection.Close();
        }

        /// <summary>
        /// Each call adds a row rather than replacing one, and GetKanton returns the last one
        /// added.
        /// </summary>
        public void ZapamtiKanton(Kanton kanton)
        {
            connection.CreateTable<Kanton>();
            connection.Insert(kanton);
            connection.Close();
        }

        public void ZapamtiSkolu(SifarnikModel skola)
        {
            connection.CreateTable<SifarnikModel>();
            connection.Insert(skola);
            connection.Close();
        }

        /// <summary>
        /// Copies each column into a fresh SifarnikModel and returns the last row, or null when the
        /// table is empty.
        /// </summary>
        public SifarnikModel GetSkolu()
        {
            connection.CreateTable<SifarnikModel>();
            var query = connection.Table<SifarnikModel>().Select(s => new SifarnikModel { 
                Sifra = s.Sifra, 
                Naziv = s.Naziv,
                Id = s.Id,
                Aktivan = s.Aktivan,
                Data = s.Data,
                DatumIzmjene = s.DatumIzmjene,
                Default = s.Default,
                Grupa = s.Grupa,
                IsDeleted = s.IsDeleted,
                Nastavnik = s.Nastavnik,
                Poredak = s.Poredak,
                PredmetId = s.PredmetId,
                ProstorijaGrupaId = s.ProstorijaGrupaId,
                Prvi = s.Prvi,
                RoditeljReferenca = s.RoditeljReferenca,
                SkolaId = s.SkolaId,
                TipOcjeneId = s.TipOcjeneId,
            });
            if(query != null)
            {
                var rezultat = query.LastOrDefault();
                connection.Close();
                return rezultat;
            }
            connection.Close();
            return null;
        }

        /// <summary>
        /// Only Sifra, Naziv and Url are copied into the result; returns null when the table is
        /// empty.
        /// </summary>
        public Kanton GetKanton()
        {
            connection.CreateTable<Kanton>();
            var query = connection.Table<Kanton>().Select(s => new Kanton
            {
                Sifra = s.Sifra,
                Naziv = s.Naziv,
                Url = s.Url,
            });
            if (query != null)
            {
                var rezultat = query.LastOrDefault();
                connection.Close();
                return rezultat;
            }
            connection.Close();
            return null;
        }

        public TokenString GetTokenString()
        {
            var query = connection.Table<TokenString>().Select(s => s);
            if (query != null)
            {
                var rezultat = query.LastOrDefault();
                connection.Close();
                return rezultat;
            }
            connection.Close();
            return null;
        }
    }
}
