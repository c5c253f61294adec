/*
 * Lets the user pick the interface language from a three-entry spinner and keeps that choice in
 * step with the server. OnCreate sets up the toolbar and reads the user and role from intent
 * extras. It then fills the spinner and awaits VratiJezikSaKorisnika to preselect the stored
 * language, and only after that attaches the selection handler. Each selection switches the Java
 * locale, the resource configuration and the default .NET culture, then posts the choice through
 * PostaviJezikKorisnika and reads it back. Back navigation opens PostavkeActivity with the same
 * role and user extras.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;

namespace SISMobileAndroid.Activities.Postavke
{
    [Activity(Label = "@string/jezici", Theme = "@style/SISTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class JeziciActivity : AppCompatActivity
    {
        /// <summary>
        /// Raw JSON from the "korisnik" extra and its deserialized form; korisnik stays null when
        /// the extra is missing or the literal "null", and PostaviJezikKorisnika then skips the
        /// local SQLite update.
        /// </summary>
        string korisnikJson;
        TokenModel korisnik;
        string uloga;
        Spinner jeziciSpinner;
        JezikModel jezikModel;
        /// <summary>
        /// Because this is async void, the layout, toolbar and spinner are set up synchronously,
        /// and the rest resumes only after the language request completes.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.jezici);
            SetTitle(Resource.String.jezici);
            CheckInternet checkInternet = new CheckInternet();
            bool isConnected = checkInternet.CheckInternetConection();
            if (!isConnected)
            {
                Toast.MakeText(this, GetText(Resource.String.jezickiInternet),ToastLength.Long).Show();
            }
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.my_toolbar);
            toolbar.SetTitleTextColor(Color.White.ToArgb());
            SetSupportActionBar(toolbar);

            SupportActionBar.SetDefaultDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            Drawable d = ContextCompat.GetDrawable(this, Resource.Drawable.backmenuwhite);
            Bitmap bitmap = ((BitmapDrawable)d).Bitmap;

            // ApplyDimension with the Px unit returns the value unchanged, so the icon is 60 px on
            // screens narrower than 1080 px.
            int originalDimension = 60; // your dimensioin
            int dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, originalDimension, Application.Context.Resources.DisplayMetrics);
            int currentScreenWidthInPx = Convert.ToInt16(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width);


            // The checks run in order, so a wider screen is overwritten by the later branch: width
            // 1200 gives 80 px, width 1440 first gives 80 and then 30 px.
            if (currentScreenWidthInPx >= 1080)
            { dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, 80, Application.Context.Resources.DisplayMetrics); };
            if (currentScreenWidthInPx >= 1440)
            { dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, 30, Application.Context.Resources.DisplayMetrics); };

            Drawable result = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, dimension, dimension, true));
            toolbar.NavigationIcon = result;

            jeziciSpinner = FindViewById<Spinner>(Resource.Id.jeziciSpinnerPostavke);
            var checkLjetnjegRasporedaTextview = FindViewById<TextView>(Resource.Id.checkLjetnjegRasporedaTextview);
            checkLjetnjegRasporedaTextview.SetTextColor(Android.Graphics.Color.White);

            var noUserString = GetString(Resource.String.nemaPristupaGreska);

            korisnikJson = Intent.GetStringExtra("korisnik");
            // "null" is what JsonConvert.SerializeObject writes for a null user, which the
            // settings screens pass along; either case only shows a toast and the screen still
            // opens.
            if (korisnikJson == "null" || korisnikJson is null)
            {
                Toast.MakeText(this, noUserString, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            uloga = Intent.GetStringExtra("uloga");
            if (uloga == null)
            {
                Toast.MakeText(this, noUserString, ToastLength.Short).Show();
            }

            var list = Enum.GetValues(typeof(Constants.Jezici)).Cast<Constants.Jezici>().Select(v => v.ToString()).ToList();
            var spinnerOpcijeJezici = new List<string>();
            // Spinner positions 0, 1 and 2 must stay in this order, because the selection handler
            // and the login screen map ids 0, 1 and 2 to bs, hr and sr.
            spinnerOpcijeJezici.Add("Bosanski jezik");
            spinnerOpcijeJezici.Add("Hrvatski jezik");
            spinnerOpcijeJezici.Add("Српски језик");
            ArrayAdapter<string> adapterJezici = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, spinnerOpcijeJezici);
            adapterJezici.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            jeziciSpinner.Adapter = adapterJezici;
            // If the GET fails, jezikModel is null and the handler is never attached, so picking a
            // language on this screen then changes nothing. The server id is used directly as the
            // spinner position.
            jezikModel = await VratiJezikSaKorisnika();
            if (jezikModel != null)
            {
                jeziciSpinner.SetSelection(jezikModel.Id);
                jeziciSpinner.ItemSelected += JeziciSpinner_ItemSelected;
            }
            
        }

        /// <summary>
        /// Sends a GET to korisnici/jezik and deserializes the body only when IsOkNotEmpty holds;
        /// any other response yields null, which callers treat as unknown.
        /// </summary>
        public async Task<JezikModel> VratiJezikSaKorisnika()
        {
            var clientRequest = new ClientRequest("korisnici/jezik", Method.GET);

            ClientResponse clientResponse = await clientRequest.ExecuteAsync();

            if (clientResponse.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<JezikModel>(clientResponse.Content);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Saves the language on the server. Only after a successful POST is it also written to the
        /// local SQLite record of the logged-in user, when korisnik is set.
        /// </summary>
        public async Task<JezikModel> PostaviJezikKorisnika(long jezikId)
        {
            var clientRequest = new ClientRequest("korisnici/jezik", Method.POST);
            // The long spinner id is narrowed to int; ids 0 to 2 fit without loss.
            var bodyReq = new JezikModel { Id = (int)jezikId };
            var serializedBodyReq = JsonConvert.SerializeObject(bodyReq);
            clientRequest.AddParameter("application/json",
                                 serializedBodyReq,
                                 ParameterType.RequestBody);
            ClientResponse clientResponse = await clientRequest.ExecuteAsync();

            // On a failed POST, null is returned and neither the local record nor the caller's
            // locale is rolled back.
            if (clientResponse.IsPostOk())
            {
                if (korisnik != null)
                {
                    SQLiteConfig config = new SQLiteConfig();
                    config.UpdateJezik((int)jezikId, korisnik.Vlasnik.KorisnickoIme);
                }
                return JsonConvert.DeserializeObject<JezikModel>(clientResponse.Content);
            }
            return null;
        }
        /// <summary>
        /// ArrayAdapter item ids equal positions, so spinnerValue is 0, 1 or 2. Each branch changes
        /// the locale before saving to the server, so the UI language changes even if the POST
        /// fails. The POST result is discarded, and jezikModel is refreshed by a separate GET.
        /// </summary>
        private async void JeziciSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            
            Spinner spinner = (Spinner)sender;
            var spinnerValue = spinner.GetItemIdAtPosition(e.Position);

            //Change culture info in change of language
            if (spinnerValue == 0)
            {
                // UpdateConfiguration affects resources loaded afterwards; views already inflated
                // keep their old text until the activity is rebuilt.
                Java.Util.Locale.Default = new Java.Util.Locale("bs", "BA");
                Resources.Configuration.Locale = Java.Util.Locale.Default;
                Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("bs-Latn-BA");
                await PostaviJezikKorisnika(spinnerValue);
                jezikModel = await VratiJezikSaKorisnika();
            }
            else if (spinnerValue == 1)
            {
                Java.Util.Locale.Default = new Java.Util.Locale("hr", "BA");
                Resources.Configuration.Locale = Java.Util.Locale.Default;
                Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("hr-BA");
                await PostaviJezikKorisnika(spinnerValue);
                jezikModel = await VratiJezikSaKorisnika();
            }
            else if (spinnerValue == 2)
            {
                Java.Util.Locale.Default = new Java.Util.Locale("sr", "BA");
                Resources.Configuration.Locale = Java.Util.Locale.Default;
                Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("sr-Cyrl-BA");
                await PostaviJezikKorisnika(spinnerValue);
                jezikModel = await VratiJezikSaKorisnika();
            }
            // Reloads the title from resources so it appears in the language just chosen.
            SetTitle(Resource.String.jezici);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            switch (item.ItemId)
            {
                // The toolbar up arrow goes through OnBackPressed, so both exits pass the same
                // extras.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The base method is not called; instead a fresh PostavkeActivity is started. This screen
        /// is NoHistory, so it leaves the back stack once it is left.
        /// </summary>
        public override void OnBackPressed()
        {
            var intent = new Intent(this, typeof(PostavkeActivity));
            intent.PutExtra("uloga", uloga);
            intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(intent);
        }

        protected override void OnRestart()
        {
            // Recreating reruns OnCreate, reloading texts in the current locale and fetching the
            // stored language again.
            this.Recreate();
            base.OnRestart();
        }
    }
}
