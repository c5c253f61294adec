/*
 * Checks how grades and pushes reach the parent as Android notifications. A second user, the
 * teacher, posts a descriptive grade straight to the server; the test waits for the resulting
 * notification, taps it and checks which main-screen section opens. One test keeps the app open
 * and also sends typed pushes. The other backs out of every activity, so only the background
 * service can hear the hub.
 */
using System.Linq;
using Android.Host;
using Xunit;

namespace SISMobile.Tests
{
    public class ObavijestiTests
    {
        /// <summary>
        /// The notification shows this text as both title and body, so the tests look for it twice,
        /// joined with a colon and a space.
        /// </summary>
        private const string Ocjena = "Nova ocjena iz predmeta Matematika: {0} (Emir Hodžić)";

        private static void Roditelj(Okruzenje okruzenje)
        {
            okruzenje.PrijaviUSkolu("roditelj", "tajna1");
            Okruzenje.Ekran("== MainActivity: Početna ==");
        }

        private static void UnesiOcjenu(Okruzenje okruzenje, string opisna)
        {
            // DaLiOpisnaOcjena true sends a descriptive grade, whose text fills the placeholder in
            // Ocjena.
            new DrugiKorisnik(okruzenje, "nastavnik", "tajna3").Posalji("/ocjeneudnevniku", new { UcenikId = 1, PredmetId = 1, DaLiOpisnaOcjena = true, OpisnaOcjena = opisna, VrstaOcjeneUDnevnikuId = 1 });
        }

        private static void Otvori(string obavijest, string ekran)
        {
            Okruzenje.Cekaj(() => Device.Notifications.Contains(obavijest), obavijest);
            // The notification is tapped at its index in the current list, and the wait on
            // MainActivity's named section checks where the tap led.
            Device.TapNotification(Device.Notifications.ToList().IndexOf(obavijest));
            Okruzenje.Ekran("== MainActivity: " + ekran + " ==");
        }

        [Fact]
        public void OcjenaPrekoHubaIPushSaTipomOtvarajuSvojEkran()
        {
            using var okruzenje = new Okruzenje();
            Roditelj(okruzenje);
            Assert.DoesNotContain("notifCount \"", Device.Screen());
            PorukeTests.CekajHub();
            UnesiOcjenu(okruzenje, "Tačno riješen zadatak");
            string ocjena = string.Format(Ocjena, "Tačno riješen zadatak");
            Okruzenje.Cekaj(() => Device.Notifications.Contains(ocjena + ": " + ocjena), "the grade's notification");
            // The unread badge, absent before the grade, now shows 1.
            Okruzenje.Ekran("notifCount \"1\"");

            // App Center's pushes name their screen by tip.
            Device.Push("ocjena", "Nova ocjena", "Emir: Matematika 5");
            Otvori("Nova ocjena: Emir: Matematika 5", "Ocjene");
            Device.Push("izostanci", "Izostanak", "Emir: Matematika, 1. čas");
            Otvori("Izostanak: Emir: Matematika, 1. čas", "Prisustvo");
        }

        [Fact]
        public void BezGlavnogEkranaServisPretvaraPorukuSaHubaUObavijest()
        {
            using var okruzenje = new Okruzenje();
            Roditelj(okruzenje);
            // Logcat lines from before this point are skipped, so an earlier hub connection cannot
            // satisfy the waits.
            int log = Device.Logcat.Count;
            // Presses Back at most five times, stopping as soon as no activity remains.
            for (int i = 0; i < 5 && Device.CurrentActivity != null; i++)
            {
                Device.Back();
            }
            Assert.Null(Device.CurrentActivity);
            Okruzenje.Cekaj(() => Device.Logcat.Skip(log).Contains("D/SIGNALR: SignalR statusConnected"), "the service's hub connection");
            UnesiOcjenu(okruzenje, "Lijepo pisanje");
            string ocjena = string.Format(Ocjena, "Lijepo pisanje");
            Okruzenje.Cekaj(() => Device.Logcat.Skip(log).Contains("D/SIGNALR: receiveMessage"), "the service hears the hub");
            // With no main screen open, the tapped notification leads to Početna.
            Otvori(ocjena + ": " + ocjena, "Početna");
        }
    }
}
