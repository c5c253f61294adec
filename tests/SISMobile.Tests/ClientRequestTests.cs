/*
 * Login and the caching ClientRequest are exercised against a disposable test environment. A raw
 * RestSharp helper posts credentials to get a role and then a token, and that token goes into the
 * static ClientRequest.Token. Requests made online are stored in the SQLite Offline table under
 * their full URL and are served from there once the device goes offline. Because Token is static
 * and shared, the tests save it before setting a bad token and restore it afterwards.
 */
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.Prijava;
using SISMobileAndroid.Models.Response.Prijava;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.SQLite;
using Xunit;

namespace SISMobile.Tests
{
    public class ClientRequestTests
    {
        /// <summary>
        /// The helper bypasses ClientRequest, so no token or cache is involved. The username fills
        /// the {korisnickoIme} URL segment, and the password and role id go in the JSON body. Role
        /// id 0 is sent when only the role list is wanted.
        /// </summary>
        private static IRestResponse Posalji(string resource, string korisnickoIme, string lozinka, int ulogaId)
        {
            var request = new RestRequest(resource, Method.POST);
            request.AddParameter("korisnickoIme", korisnickoIme, ParameterType.UrlSegment);
            request.AddParameter("application/json", JsonConvert.SerializeObject(new KreirajTokenRequestModel { Lozinka = lozinka, UlogaId = ulogaId }), ParameterType.RequestBody);
            return new RestClient(Configuration.ApiUrl).Execute(request);
        }

        [Fact]
        public void PrijavaDajeUlogeIToken_PogresnaLozinkaIBezTokenaOdbijeno()
        {
            using var okruzenje = new Okruzenje();
            // The password check returns exactly one role for this account, and its id is then
            // used to request the token.
            var uloge = JsonConvert.DeserializeObject<UlogaTokenModel>(Posalji("/korisnici/{korisnickoIme}/tokeni/provjerilozinku", "roditelj", "tajna1", 0).Content);
            var uloga = Assert.Single(uloge.Items);
            Assert.Equal("Roditelj", uloga.Naziv);

            var token = JsonConvert.DeserializeObject<TokenModel>(Posalji("/korisnici/{korisnickoIme}/tokeni", "roditelj", "tajna1", uloga.Id).Content);
            Assert.False(string.IsNullOrEmpty(token.Id));
            Assert.Equal("roditelj", token.Vlasnik.KorisnickoIme);
            Assert.Equal("Amra Hodžić", token.Vlasnik.PunoIme);

            // A wrong password must give any status other than OK; the exact code is not pinned
            // down.
            Assert.NotEqual(HttpStatusCode.OK, Posalji("/korisnici/{korisnickoIme}/tokeni/provjerilozinku", "roditelj", "kriva", 0).StatusCode);

            // Casting HttpStatusCode.Unauthorized to ClientResponseStatus only matches if the enum
            // values mirror the HTTP codes.
            ClientRequest.Token = "nepoznat";
            Assert.Equal((ClientResponseStatus)HttpStatusCode.Unauthorized, new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET).Execute().Status);
        }

        [Fact]
        public void OdgovorSeCuvaUSQLite_OfflineSeSluziIzNjega()
        {
            using var okruzenje = new Okruzenje();
            var uloge = JsonConvert.DeserializeObject<UlogaTokenModel>(Posalji("/korisnici/{korisnickoIme}/tokeni/provjerilozinku", "roditelj", "tajna1", 0).Content);
            ClientRequest.Token = JsonConvert.DeserializeObject<TokenModel>(Posalji("/korisnici/{korisnickoIme}/tokeni", "roditelj", "tajna1", uloge.Items[0].Id).Content).Id;

            var online = new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET).Execute();
            Assert.Equal(ClientResponseStatus.Ok, online.Status);
            Assert.Contains("OŠ Prva", online.Content);
            Assert.Contains("OŠ Druga", online.Content);
            string url = okruzenje.ApiUrl + "/ednevnik/ucenici/skole-osobe";
            // Exactly one cache row must exist for this URL, stored under the API base plus the
            // path.
            Assert.Single(new SQLiteConfig().connection.Table<Offline>().Where(o => o.UrlZahtjeva == url).ToList());
            // A refused answer does not replace the good one, and each pupil's answer is kept apart.
            string token = ClientRequest.Token;
            // The good token is saved first so that the calls after the refused request run
            // authenticated again.
            ClientRequest.Token = "nepoznat";
            Assert.Equal((ClientResponseStatus)HttpStatusCode.Unauthorized, new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET).Execute().Status);
            ClientRequest.Token = token;
            ClientResponse Vladanje(int ucenikId)
            {
                var zahtjev = new ClientRequest("vladanje/vladanje-izostanci", Method.GET);
                // Pupil ids 1 and 4 must return different content, which shows that answers are
                // cached per full query and not per path.
                zahtjev.AddParameter("ucenikId", ucenikId, ParameterType.QueryString);
                return zahtjev.Execute();
            }
            Assert.Contains("Emir Hodžić", Vladanje(1).Content);
            Assert.Contains("Tarik Hodžić", Vladanje(4).Content);

            // This endpoint answers online, but the lookup below shows that no cache row is
            // written for it.
            Assert.True(new ClientRequest("korisnici/jezik", Method.GET).Execute().IsOkNotEmpty());
            url = okruzenje.ApiUrl + "/korisnici/jezik";
            Assert.Empty(new SQLiteConfig().connection.Table<Offline>().Where(o => o.UrlZahtjeva == url).ToList());

            // With the device offline, the cached answer must equal the earlier online content
            // exactly.
            Android.Host.Device.Online = false;
            var offline = new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET).Execute();
            Assert.Equal(ClientResponseStatus.FromOfflineDatabase, offline.Status);
            Assert.Equal(online.Content, offline.Content);
            Assert.Contains("Emir Hodžić", Vladanje(1).Content);
            // A write made offline is never sent, so it does not pass as done.
            Assert.False(new ClientRequest("vladanje", Method.POST).Execute().IsPostOk());

            // A URL that was never fetched online has no cache row, so offline it yields NoContent
            // with null content rather than failing.
            var nikadDohvacen = new ClientRequest("/notifikacije/", Method.GET).Execute();
            Assert.Equal(ClientResponseStatus.NoContent, nikadDohvacen.Status);
            Assert.Null(nikadDohvacen.Content);

            // The uncached language endpoint, asked offline, gives neither an OK result nor any
            // content.
            var crnaLista = new ClientRequest("korisnici/jezik", Method.GET).Execute();
            Assert.False(crnaLista.IsOkNotEmpty());
            Assert.Null(crnaLista.Content);
        }
    }
}
