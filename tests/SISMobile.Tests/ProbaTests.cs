/*
 * Starts ProbaActivity directly with the id extra "42" and checks that the screen shows it and
 * that no crash was recorded.
 */
using Android.App;
using Android.Content;
using Android.Host;
using SISMobileAndroid.Activities.Notifikacije;
using Xunit;

namespace SISMobile.Tests
{
    public class ProbaTests
    {
        [Fact]
        public void ProbaPrikazujeId()
        {
            using var okruzenje = new Okruzenje();
            Device.Start(new Intent(Application.Context, typeof(ProbaActivity)).PutExtra("id", "42"));
            Okruzenje.Ekran("tekstProba \"42\"");
            Assert.Null(Device.Crash);
        }
    }
}
