/*
 * Tests the messaging screens with two parties. The app on the simulated device plays one user,
 * and DrugiKorisnik plays the other by posting straight to the REST API with its own token.
 * Replies reach the app over its SignalR hub connection, so tests call CekajHub before the other
 * party posts. Checks cover the stored message and channel, notifications only for chats that are
 * not open, the thread list reloading on Back, a chat opened offline, filtering by name, and older
 * messages loading at the top.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.Host;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SISMobileAndroid.Auth;
using Xunit;

namespace SISMobile.Tests
{
    /// <summary>The second of two users: acts straight against the server with their own token, as the app on their phone does.</summary>
    internal sealed class DrugiKorisnik
    {
        /// <summary>
        /// A single HttpClient per instance carries the token header on all its calls.
        /// </summary>
        private readonly HttpClient klijent = new HttpClient();
        private readonly string api;

        public DrugiKorisnik(Okruzenje okruzenje, string korisnickoIme, string lozinka)
        {
            // api must be set before the login call, because Posalji builds every URL from it.
            api = okruzenje.ApiUrl;
            // The token request sends the password with ulogaId 0 and takes the answer's Id as the
            // token.
            string token = (string)JObject.Parse(Posalji("/korisnici/" + korisnickoIme + "/tokeni", new { lozinka, ulogaId = 0 }))["Id"];
            klijent.DefaultRequestHeaders.Add("X-Auth-Token", token);
        }

        public string Posalji(string put, object tijelo)
        {
            // The body is serialized to UTF-8 JSON and POSTed in a blocking call to api plus the
            // path, so put must begin with a slash.
            var odgovor = klijent.PostAsync(api + put, new StringContent(JsonConvert.SerializeObject(tijelo), Encoding.UTF8, "application/json")).GetAwaiter().GetResult();
            string sadrzaj = odgovor.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // A failing status stops the test with the response body as the message; on success
            // the body is returned for the caller to parse.
            Assert.True(odgovor.IsSuccessStatusCode, sadrzaj);
            return sadrzaj;
        }
    }

    public class PorukeTests
    {
        /// <summary>Waits until the app's hub connection is up (it starts with MainActivity, in the background).</summary>
        internal static void CekajHub()
        {
            // signalRConnection is null until the app creates it, so the null-conditional makes
            // the check false, not an exception, while MainActivity is still starting.
            Okruzenje.Cekaj(() => ClientRequest.signalRConnection?.connection.State == HubConnectionState.Connected, "hub connection");
        }

        private static void Roditelj(Okruzenje okruzenje)
        {
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            Device.Menu("navigation_messages");
            Okruzenje.Ekran("== MainActivity: Poruke ==");
        }

        [Fact]
        public void RoditeljPiseNastavnikuIOdgovorStizeUOtvorenChatBezObavijesti()
        {
            using var okruzenje = new Okruzenje("{ 'Korisnici': [ { 'Id': 5, 'KorisnickoIme': 'amra', 'Lozinka': 'tajna5', 'PunoIme': 'Amra Hodžić', 'Email': 'amra.h@skola.ba', 'Uloge': [ 'Roditelj' ], 'DatumKreiranja': -100 } ] }");
            Roditelj(okruzenje);
            // MainActivity is NoHistory: the notification list closes it, and Back makes it anew.
            Device.Tap("notifikacijeBtn");
            Okruzenje.Aktivnost("NotifikacijeActivity");
            Device.Back();
            Okruzenje.Aktivnost("MainActivity");
            Device.Menu("navigation_messages");
            Device.Tap("novaPoruka");
            Okruzenje.Ekran("pretraga hint \"Pretraži korisnike\"");
            // Another parent who bears the user's own name is listed by that name.
            Okruzenje.Ekran("tcv_Korisnik \"Amra Hodžić\"");
            Device.Type("pretraga", "senad");
            // The list filters as text is typed, so the wait needs the teacher shown and the pupil
            // user gone at the same moment.
            Okruzenje.Cekaj(() => Device.Screen().Contains("tcv_Korisnik \"Senad Kovač\"") && !Device.Screen().Contains("Dino Marić"), "only the teacher found");
            Device.Tap("korisnici_list", 0);
            Okruzenje.Ekran("Toolbar toolbarNazad \"Senad Kovač\"");
            Device.Type("pisi", "Kada je roditeljski?");
            Device.Tap("posalji_btn");
            Okruzenje.Ekran("tvp_Poruka \"Kada je roditeljski?\"");
            int kanal;
            lock (okruzenje.Podaci)
            {
                // Single fails unless sending stored exactly one message; its channel lists the
                // sender first and the chosen teacher second.
                var poruka = okruzenje.Podaci.Poruke.Single();
                Assert.Equal(("roditelj", "Kada je roditeljski?"), (poruka.Korisnik, poruka.Sadrzaj));
                kanal = poruka.KanalId;
                Assert.Equal(new[] { "roditelj", "nastavnik" }, okruzenje.Podaci.Kanali.Single(k => k.Id == kanal).Korisnici);
            }

            // The teacher's reply shows in the open chat with its sender, and no notification comes for it.
            CekajHub();
            // The teacher logs in only after CekajHub, so the app is already connected when the
            // reply is posted.
            var nastavnik = new DrugiKorisnik(okruzenje, "nastavnik", "tajna3");
            nastavnik.Posalji("/poruka", new { KomunikacijskiKanalId = kanal, Sadrzaj = "U petak." });
            string ekran = Okruzenje.Ekran("tvp_Poruka \"U petak.\"");
            Assert.Contains("ListItem_Title \"Senad Kovač\"", ekran);
            Device.Back();
            // Back closes the chat and keeps the messages tab selected, so the next reply arrives
            // with no chat open.
            Okruzenje.Cekaj(() => !Device.Screen().Contains("poruke_list"), "the chat closed");
            Assert.Contains("navigation_messages \"Poruke\" [selected]", Device.Screen());
            nastavnik.Posalji("/poruka", new { KomunikacijskiKanalId = kanal, Sadrzaj = "U 17 sati." });
            // Notifications read as the sender's name, a colon and the text, and only this second
            // reply may produce one.
            Okruzenje.Cekaj(() => Device.Notifications.Contains("Senad Kovač: U 17 sati."), "notification");
            Assert.DoesNotContain("Senad Kovač: U petak.", Device.Notifications);

            // Back to the thread list loads it anew, with the new thread's last message.
            Device.Back();
            ekran = Okruzenje.Ekran("tvp_Poruka \"U 17 sati.\"");
            Assert.Contains("== MainActivity: Poruke ==", ekran);
            Assert.DoesNotContain("toolbarNazad", ekran);
        }

        [Fact]
        public void NastavnikDobijaObavijestIKanalSaZadnjomPorukom()
        {
            using var okruzenje = new Okruzenje();
            okruzenje.PrijaviUSkolu("nastavnik", "tajna3");
            CekajHub();

            var roditelj = new DrugiKorisnik(okruzenje, "roditelj", "tajna1");
            // The parent creates the channel to the teacher and reads its Id from the answer
            // before posting into it.
            int kanal = (int)JObject.Parse(roditelj.Posalji("/komunikacijskikanal", new { korisnik = "nastavnik" }))["Id"];
            roditelj.Posalji("/poruka", new { KomunikacijskiKanalId = kanal, Sadrzaj = "Kada je roditeljski?" });
            Okruzenje.Cekaj(() => Device.Notifications.Contains("Amra Hodžić: Kada je roditeljski?"), "notification");
            Okruzenje.Ekran("notifCount \"1\"");

            Device.Menu("navigation_messages");
            string ekran = Okruzenje.Ekran("ListItem_Title \"Amra Hodžić\"");
            Assert.Contains("tvp_Poruka \"Kada je roditeljski?\"", ekran);
            // The notification is tapped by its index in the current list; opening it must show
            // the messages tab and then remove it.
            Device.TapNotification(Device.Notifications.ToList().IndexOf("Amra Hodžić: Kada je roditeljski?"));
            Okruzenje.Ekran("== MainActivity: Poruke ==");
            Okruzenje.Cekaj(() => !Device.Notifications.Contains("Amra Hodžić: Kada je roditeljski?"), "the notification goes when opened");
        }

        [Fact]
        public void ChatBezMrezeNePada_PonovoNacinjenPrikazujePorukuJednom()
        {
            // Channel 50 already holds a message from the teacher, so the thread list shows the
            // teacher at once.
            using var okruzenje = new Okruzenje("{ 'Kanali': [ { 'Id': 50, 'Korisnici': [ 'roditelj', 'nastavnik' ] } ], 'Poruke': [ { 'Id': 201, 'KanalId': 50, 'Korisnik': 'nastavnik', 'Sadrzaj': 'Dobar dan', 'Datum': -1 } ] }");
            Roditelj(okruzenje);
            Okruzenje.Ekran("ListItem_Title \"Senad Kovač\"");
            CekajHub();
            var nastavnik = new DrugiKorisnik(okruzenje, "nastavnik", "tajna3");

            // Offline the chat's messages do not load; scrolling it, or a message coming over the hub, leaves it as it is.
            Device.Online = false;
            Device.Tap("Poruke", 0);
            Okruzenje.Ekran("toolbarNazad \"Senad Kovač\"");
            Device.Scroll("poruke_list", 0);
            nastavnik.Posalji("/poruka", new { KomunikacijskiKanalId = 50, Sadrzaj = "Jeste li tu?" });
            System.Threading.Thread.Sleep(1000); // the hub brings it to the open chat meanwhile
            Device.Online = true;
            // Back online, Back reloads the thread list, which must now show the message sent
            // while the chat was offline.
            Device.Back();
            Okruzenje.Ekran("tvp_Poruka \"Jeste li tu?\"");

            // A chat whose view is made anew (another tab, then Back) shows each new message once.
            Device.Tap("Poruke", 0);
            Okruzenje.Ekran("toolbarNazad \"Senad Kovač\"");
            Device.Menu("navigation_grades");
            Okruzenje.Ekran("== MainActivity: Ocjene ==");
            Device.Back();
            Okruzenje.Ekran("tvp_Poruka \"Jeste li tu?\"");
            nastavnik.Posalji("/poruka", new { KomunikacijskiKanalId = 50, Sadrzaj = "Hvala." });
            nastavnik.Posalji("/poruka", new { KomunikacijskiKanalId = 50, Sadrzaj = "Doviđenja." });
            string ekran = Okruzenje.Ekran("tvp_Poruka \"Doviđenja.\"");
            // Each line of the screen dump holds one view, so exactly one matching line means the
            // message appears once.
            Assert.Single(ekran.Split('\n'), red => red.Contains("tvp_Poruka \"Hvala.\""));
        }

        [Fact]
        public void FilterKanalaPoImenuIStarijePorukeNaVrhuChata()
        {
            // Builds messages 201 to 225 in channel 50, where even i comes from nastavnik and odd
            // i from roditelj, all dated -1; channel 51's single message is dated 0.
            string poruke = string.Join(", ", Enumerable.Range(1, 25).Select(i => "{ 'Id': " + (200 + i) + ", 'KanalId': 50, 'Korisnik': '" + (i % 2 == 0 ? "nastavnik" : "roditelj") + "', 'Sadrzaj': 'Poruka " + i + "', 'Datum': -1 }"));
            using var okruzenje = new Okruzenje("{ 'Kanali': [ { 'Id': 50, 'Korisnici': [ 'roditelj', 'nastavnik' ] }, { 'Id': 51, 'Korisnici': [ 'roditelj', 'ucenik' ] } ], 'Poruke': [ "
                + poruke + ", { 'Id': 300, 'KanalId': 51, 'Korisnik': 'ucenik', 'Sadrzaj': 'Zdravo', 'Datum': 0 } ] }");
            Roditelj(okruzenje);
            string ekran = Okruzenje.Ekran("ListItem_Title \"Senad Kovač\"");
            Assert.Contains("ListItem_Title \"Dino Marić\"", ekran);
            // The filter is typed in capitals yet must still find the teacher; the test then waits
            // for pretragaClear.
            Device.Type("pretraga", "SENAD");
            ekran = Okruzenje.Ekran("pretragaClear");
            Assert.DoesNotContain("Dino Marić", ekran);
            Device.Tap("Poruke", 0);
            // The chat opens on the newest 20 of the 25 messages, Poruka 6 to 25. The quotes make
            // the check match only the exact text Poruka 5.
            ekran = Okruzenje.Ekran("tvp_Poruka \"Poruka 25\"");
            Assert.Contains("tvp_Poruka \"Poruka 6\"", ekran);
            Assert.DoesNotContain("\"Poruka 5\"", ekran);
            Device.Scroll("poruke_list", 0);
            // Scrolling to the top loads the other 5, down to Poruka 1.
            Okruzenje.Ekran("tvp_Poruka \"Poruka 1\"");
        }
    }
}
