/*
 * Lets the user pick one school before the main screen opens. OnCreate reads the token, user, role
 * and optional school list from the launching intent. When the list is absent it fetches it from
 * the server, then fills a spinner with the school names in list order. Selecting a spinner row
 * stores the matching school in odabranaSkola. The continue button saves that school through
 * SQLiteConfig and starts MainActivity, passing the user, role and school on as JSON extras.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Models.Response;

namespace SISMobileAndroid.Activities.IzborSkole
{
    /// <summary>
    /// NoHistory keeps this screen off the back stack, so leaving MainActivity does not return
    /// here.
    /// </summary>
    [Activity(Label = "@string/izbor_skole", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class IzborSkoleActivity : Activity
    {
        Spinner skoleSpinner;
        Button nastaviBtn;
        string uloga;
        string korisnikJson;
        TokenModel korisnik;
        SkoleNastavnikaModel skole;
        List<string> skoleImena;
        SifarnikModel odabranaSkola;

        /// <summary>
        /// async void lets OnCreate await the school fetch; the button and spinner are wired only
        /// after that fetch finishes, so no choices appear until then.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.IzborSkole);
            SetTitle(Resource.String.izbor_skole);

            CheckInternet internetConnection = new CheckInternet();
            bool internet = internetConnection.CheckInternetConection();
            if (internet == false)
            {
                Toast.MakeText(this, "Uključen je izvanmrežni način rada", ToastLength.Long).Show();
            }

            string tokenJson = Intent.GetStringExtra("token");
            // Extras are JSON-serialized by the sender, so a missing token can arrive as the
            // literal text "null" as well as null or empty; only a real value replaces the shared
            // ClientRequest.Token.
            if (tokenJson != "null" && tokenJson != null && tokenJson != "")
            {
                ClientRequest.Token = tokenJson;
            }

            int idString = Resource.String.toast_pokusaj_ponovo;
            korisnikJson = Intent.GetStringExtra("korisnik");

            // A missing user only shows a retry toast; korisnik then stays null and is later
            // forwarded as the JSON text "null".
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, idString, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            uloga = Intent.GetStringExtra("uloga");

            if (uloga == null)
            {
                Toast.MakeText(this, idString, ToastLength.Short).Show();
            }

            string skoleJson = Intent.GetStringExtra("skole");

            // Without schools in the intent they are fetched from the server; the fetch returns
            // null on failure, and the list then stays empty.
            if (skoleJson == "null" || skoleJson == null)
            {
                skole = await VratiSkole();
                if (skole == null)
                {
                    Toast.MakeText(this, idString, ToastLength.Short).Show();
                    skole = new SkoleNastavnikaModel { Items = new List<SifarnikModel>() };
                }
            }
            else
            {
                skole = JsonConvert.DeserializeObject<SkoleNastavnikaModel>(skoleJson);
            }

            nastaviBtn = FindViewById<Button>(Resource.Id.izborSkole_nastavi_btn);
            nastaviBtn.Click += NastaviBtn_Click;

            skoleSpinner = FindViewById<Spinner>(Resource.Id.izborSkole_spinner);
            skoleImena = new List<string>();
            // skoleImena is built in the same order as skole.Items, so a spinner position indexes
            // both lists.
            foreach (SifarnikModel skola in skole.Items)
            {
                skoleImena.Add(skola.Naziv);
            }

            skoleSpinner.ItemSelected += SkoleSpinner_ItemSelected;

            ArrayAdapter<string> adapterSkole = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, skoleImena);
            adapterSkole.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            skoleSpinner.Adapter = adapterSkole;
        }

        //pohrani odabranu skolu u bazu i pokrene main
        private void NastaviBtn_Click(object sender, System.EventArgs e)
        {
            // SelectedItemPosition is -1 when nothing is selected, which blocks continuing.
            int odabranaPoz = skoleSpinner.SelectedItemPosition;

            if (odabranaPoz == -1)
            {
                Toast.MakeText(this, "Morate odabrati školu da bi nastavili dalje.", ToastLength.Short).Show();
            }
            else
            {
                var sQLiteConfig = new SQLiteConfig();
                sQLiteConfig.ZapamtiSkolu(odabranaSkola);

                Intent i = new Intent(this, typeof(MainActivity));
                // uloga arrives as a JSON-encoded string; it is decoded and encoded again so
                // MainActivity receives the same JSON form.
                string uloge = JsonConvert.DeserializeObject<string>(uloga);
                i.PutExtra("uloga", JsonConvert.SerializeObject(uloge));
                i.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                i.PutExtra("skola", JsonConvert.SerializeObject(odabranaSkola));

                this.StartActivity(i);
            }
        }

        private void SkoleSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // This handler is the only place odabranaSkola is set, so the school saved and
            // forwarded is the last row the spinner reported.
            odabranaSkola = skole.Items[e.Position];
        }

        /// <summary>
        /// Requests the user's schools; a response served from the offline database is accepted
        /// like a live one, and any other status yields null, which OnCreate replaces with an empty
        /// list.
        /// </summary>
        public async Task<SkoleNastavnikaModel> VratiSkole()
        {
            ClientRequest request = new ClientRequest("/ednevnik/ucenici/skole-osobe", RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();

            if (response.Status == ClientResponseStatus.Ok || response.Status == ClientResponseStatus.FromOfflineDatabase)
            {
                return JsonConvert.DeserializeObject<SkoleNastavnikaModel>(response.Content);
            }
            else
            {
                return null;
            }
        }
    }
}
