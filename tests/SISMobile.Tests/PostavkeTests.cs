/*
 * Takes a parent through settings and help: the language, terms and version screens from
 * listaPostavki, and FAQ answers from the Faq data in an expandable list. The picked language is
 * written to the server user's Jezik and becomes the thread culture on the next start.
 * JeziciActivity started without a user still stores a choice.
 */
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Host;
using SISMobileAndroid.Activities.Postavke;
using Xunit;

namespace SISMobile.Tests
{
    public class PostavkeTests
    {
        private const string Faq = @"{ 'Faq': [
    { 'Id': 1, 'Naziv': 'Prijava', 'Pitanja': [ { 'Pitanje': 'Zaboravljena lozinka?', 'Odgovor': 'Javite se školi.' } ] },
    { 'Id': 2, 'Naziv': 'Ocjene', 'Pitanja': [ { 'Pitanje': 'Kada se vide?', 'Odgovor': 'Odmah.' } ] } ] }";

        [Fact]
        public void PostavkeJeziciUsloviVerzijaIPomoc_NazadIJezikPriSljedecemPokretanju()
        {
            using var okruzenje = new Okruzenje(Faq);
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            var roditelj = okruzenje.Podaci.Korisnici.First(k => k.KorisnickoIme == "roditelj");
            // Jezik 2 is set on the server user, so the language screen opens on its label;
            // picking item 1 must then store 1.
            roditelj.Jezik = 2;

            Device.Menu("nav_item_postavke");
            Okruzenje.Aktivnost("PostavkeActivity");
            string ekran = Okruzenje.Ekran("\"Verzija\"");
            Assert.Contains("\"Jezici\"", ekran);
            Assert.Contains("\"Uslovi korištenja\"", ekran);

            Device.Tap("listaPostavki", 0);
            Okruzenje.Ekran("jeziciSpinnerPostavke \"Српски језик\"");
            Device.Pick("jeziciSpinnerPostavke", 1);
            Okruzenje.Cekaj(() => roditelj.Jezik == 1, "language stored on the server");
            Device.Back();
            Okruzenje.Aktivnost("PostavkeActivity");

            // Rows 2 and 3 open the terms and the version, and each Back must return to
            // PostavkeActivity.
            Device.Tap("listaPostavki", 2);
            Okruzenje.Ekran("uslovi_text \"Korištenjem bilo kog dijela");
            Device.Back();
            Okruzenje.Aktivnost("PostavkeActivity");
            Device.Tap("listaPostavki", 3);
            Okruzenje.Ekran("verzija_text \"Verzija: 1.0-Beta\"");
            Device.Back();
            Okruzenje.Aktivnost("PostavkeActivity");
            Device.Back();
            Okruzenje.Aktivnost("MainActivity");

            Device.Menu("nav_item_pomoc");
            Okruzenje.Aktivnost("PomocActivity");
            Assert.DoesNotContain("Javite se", Okruzenje.Ekran("\"Ocjene\""));
            // Group 0 opens only the first FAQ's answer in the web view; the second group's answer
            // stays hidden.
            Device.Tap("expandableListView", 0);
            ekran = Okruzenje.Ekran("webView \"Javite se školi.\"");
            Assert.Contains("textViewExpListVeza \"Zaboravljena lozinka?\"", ekran);
            Assert.DoesNotContain("Odmah.", ekran);
            Device.Back();
            Okruzenje.Aktivnost("MainActivity");

            // Clearing the default culture first means the hr-BA name seen after Pokreni must come
            // from the restart, which applies the stored language 1.
            CultureInfo.DefaultThreadCurrentCulture = null;
            okruzenje.Pokreni();
            Okruzenje.Aktivnost("MainActivity");
            Assert.Equal("hr-BA", CultureInfo.DefaultThreadCurrentCulture.Name);

            // The uloga extra is a quoted string and no user is passed, so the screen warns with a
            // toast but still lists languages, and picking item 0 stores Jezik 0.
            Device.Start(new Intent(Application.Context, typeof(JeziciActivity)).PutExtra("uloga", "\"Roditelj\""));
            Okruzenje.Toast("Nemate pristup");
            Okruzenje.Ekran("jeziciSpinnerPostavke \"Hrvatski jezik\"");
            Device.Pick("jeziciSpinnerPostavke", 0);
            Okruzenje.Cekaj(() => roditelj.Jezik == 0, "language stored on the server without the user");
        }
    }
}
