/*
 * Shows the app's terms of use as fixed text in a single TextView. OnCreate prepares the toolbar
 * and a resized back icon, reads the user JSON and role from the intent extras, and fills the text
 * view with a string built in code rather than loaded from the network. The user and role are kept
 * only so that going back, by the hardware button or the toolbar home item, can start
 * PostavkeActivity with the same extras.
 */
using System; 
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS; 
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Xamarin.Essentials;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace SISMobileAndroid.Activities.Postavke
{
    /// <summary>
    /// NoHistory keeps this activity off the back stack once the user leaves it.
    /// </summary>
    [Activity(Label = "@string/uslovi_koristenja", Theme = "@style/SISTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class UsloviKoristenjaActivity : AppCompatActivity
    {
        private string korisnikJson;
        /// <summary>
        /// Stays null when the "korisnik" extra is absent or is the string "null".
        /// </summary>
        private TokenModel korisnik;
        private string uloga;

        private TextView uslovitext;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_usloviKoristenja);
            SetTitle(Resource.String.uslovi_koristenja);

            // When offline only a toast is shown; the screen still loads, because its text does
            // not depend on the network.
            CheckInternet checkInternet = new CheckInternet();
            var internetConn = checkInternet.CheckInternetConection();
            if (internetConn == false)
            {
                Toast.MakeText(this, "Uključen je izvanmrežni način rada", ToastLength.Long).Show();
            }

            var toolbar = FindViewById<Toolbar>(Resource.Id.mytoolbar);
            toolbar.SetTitleTextColor(Color.White.ToArgb());
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDefaultDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            //za navigation icon
            Drawable drawable = ContextCompat.GetDrawable(this, Resource.Drawable.ic_action_nazad);
            // Requires ic_action_nazad to be a BitmapDrawable; any other drawable type makes this
            // cast throw InvalidCastException.
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;
            int iconDp = 60;
            int iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, iconDp, Application.Context.Resources.DisplayMetrics);

            // The width is in physical pixels, rounded to a whole number by Convert.ToInt16.
            int deviceWidth = Convert.ToInt16(DeviceDisplay.MainDisplayInfo.Width);

            // The checks run in sequence and the later one overrides: below 1080 px the icon keeps
            // 60 dp, 1080 to 1439 px gets 80 dp, and 1440 px or wider ends at 30 dp.
            // ApplyDimension multiplies by the density, so 60 dp at density 2 becomes 120 px.
            if (deviceWidth >= 1080)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Application.Context.Resources.DisplayMetrics);
            }
            if (deviceWidth >= 1440)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Application.Context.Resources.DisplayMetrics);
            }

            // Using iconPx for both sides always gives a square icon whatever the shape of the
            // source bitmap.
            var final = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, iconPx, iconPx, true));
            toolbar.NavigationIcon = final;

            int porukaNoviKorisnik = Resource.String.onemoguceno_prijavljivanje_za_nove_korisnike;
            //rješavanje korisnika
            korisnikJson = Intent.GetStringExtra("korisnik");
            // A null user serialized by JsonConvert in OnBackPressed arrives as the string "null",
            // so both forms count as no user.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }
            else
            {
                // This is reached only for a value other than "null"; malformed JSON makes
                // DeserializeObject throw here.
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            uloga = Intent.GetStringExtra("uloga");
            // A missing role is only reported with a toast and is passed on as null in
            // OnBackPressed.
            if (uloga == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }

            // The view must exist in layout_usloviKoristenja, or FindViewById returns null and
            // setting Text throws.
            uslovitext = FindViewById<TextView>(Resource.Id.uslovi_text);
            // Each paragraph and each uppercase heading is separated from the next block by two
            // Environment.NewLine values, which leaves one blank line between blocks in the
            // TextView.
            uslovitext.Text= "Korištenjem bilo kog dijela mobilne aplikacije “Školski informacioni sistem” " +
                "(u daljnem tekstu SIS) prihvatate sva aktuelna pravila korištenja. " +
                "Korisnici su dužni da redovno čitaju pravila korištenja, te se smatra " +
                "da su korisnici kontinuiranim korištenjem aplikacije “Školski " +
                "informacioni sistem” ili bilo kojeg njenog dijela, u svakom trenutku " +
                "upoznati sa aktuelnim pravilima korištenja, te da su ih razumeli u cijelosti." +
                System.Environment.NewLine + System.Environment.NewLine + "LIČNA, AUTORSKA I DRUGA PRAVA" + System.Environment.NewLine + System.Environment.NewLine +
                "Sadržaj objavljen u aplikaciji “Školski informacioni sistem” ne smije " +
                "se reprodukovati, distribuirati ili na bilo koji način koristiti u komercijalne " +
                "svrhe bez izričitog pristanka autora aplikacije, ili na bilo koji " +
                "način kojim se može prouzrokovati šteta SIS-u ili bilo kojem trećem " +
                "licu u skladu sa propisima." + System.Environment.NewLine + System.Environment.NewLine + "Ukoliko " +
				"smatrate da sadržaj objavljen na SIS-u povređuje vaše lično, autorsko " +
				"ili drugo pravo ili interes možete zahtjevati objavu odgovora ili ispravke. " +
				"Slučaj će biti u najkraćem roku razmotren, a sporni sadržaji biće uklonjeni" +
				" odmah po eventualnom ustanovljavanju istinitosti sadržaja žalbe." + System.Environment.NewLine + System.Environment.NewLine + 
				"Pristup aplikaciji “Školski informacioni sistem” dozvoljen je osobama " +
				"koje imaju ovlaštene pristupne podatke odobrene od strane škole ili nekog " +
				"drugoj autoriteta vezanog za obrazovni proces.Ovo se ne odnosi na sadržaj " +
				"koji je javno objavljen i koji je jasno dostupan svima." + System.Environment.NewLine + System.Environment.NewLine + 
				"Pravo korištenja Školskog informacionog sistema lično je pravo korisnika " +
				"i ne može se ni na koji način prenositi na druge fizičke ili pravne osobe, " +
				"niti je bilo koji korisnik ovlašten prijavljivati druge fizičke ili pravne " +
				"osobe." + System.Environment.NewLine + System.Environment.NewLine + "Bilo kakvo povezivanje s Školskim informacionim sistemom i njegovo " +
				"korištenje mimo zvanične Internet stranica i mobilne aplikacije bez izričitog " +
				"pismenog odobrenja Syrezo d.o.o. je strogo zabranjeno. Ova zabrana se" +
				" odnosi na sve strane, uključujući Korisnike i treće strane koji bi povezivanje " +
				"s Školskim informacionim sistemom i njegovo korištenje htjeli ostvariti, ili" +
				" su već ostvarili, putem vlastitih Internet stranica, mobilnih aplikacija i/ili " +
				"ostalih tehnologija." + System.Environment.NewLine + System.Environment.NewLine + 
				"Syrezo d.o.o., niti bi tko drugi, tko je bio u relaciji sa stvaranjem, " +
				"proizvodnjom ili isporukom Školskog informacionog sistema neće biti ni u " +
				"kojem slučaju odgovorni Vama ili bilo kojoj trećoj strani za bilo kakvu direktnu " +
				"ili indirektnu, slučajnu ili kaznenu štetu, nastalu korištenjem ili nemogućnošću" +
				" korištenja Aplikacije ili njegove dokumentacije, čak i ako je Syrezo d.o.o. " +
				"bio upozoren ili znao za mogućnost nastanka takve štete."+
                System.Environment.NewLine+ 
                System.Environment.NewLine+ "IZMJENE USLOVA KORIŠTENJA"+ System.Environment.NewLine + System.Environment.NewLine+
				"SIS zadržava pravo da bez najave povremeno promeni ili modifikuje pravila. " +
				"O važnim promjenama i dopunama SIS može obavestiti korisnike putem e-maila " +
				"ili objavljivanjem na web aplikaciji. Korištenjem bilo kog sadržaja na SIS-u " +
				"smatra se da ste upoznati sa najnovijim pravilima.";

        }
        /// <summary>
        /// The home item returns true to mark it handled; every other item returns false.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // app icon in action bar clicked; go home
                    OnBackPressed();
                    return true;
                default:
                    return false;
            }
        }
        public override void OnBackPressed()
        {
            // Going back always opens PostavkeActivity rather than the previous screen;
            // base.OnBackPressed is not called.
            Intent i = new Intent(this, typeof(PostavkeActivity));
            i.PutExtra("uloga", uloga);
            // If korisnik is null, the extra becomes "null", which matches the check in OnCreate.
            i.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(i);
        }

        protected override void OnRestart()
        {
            // Recreate restarts the activity, which runs OnCreate again and rereads the extras.
            Recreate();
            base.OnRestart();
        }
    }
}
