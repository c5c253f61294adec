/*
 * Logs a user in and routes them to their school. The login click runs PrijavaAsync on a worker
 * task. It verifies the password to get the user's roles, prefers the Nastavnik role and otherwise
 * takes the first, and requests a token for that role. It stores the token in SQLite, in
 * ClientRequest.Token and in SecureStorage, applies the user's language, and loads schools through
 * VratiSkole into the shared skole field. It then opens MainActivity or the school picker and
 * returns an empty string, or returns a message that the click handler shows before re-enabling
 * the button.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Java.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SISMobileAndroid.Activities.IzborSkole;
using SISMobileAndroid.Activities.Kantoni;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.Prijava;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Prijava;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Xamarin.Essentials;

namespace SISMobileAndroid.Activities.Prijava
{
    [Activity(Label = "@string/prijava", NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PrijavaActivity: Activity
    {
        Button prijavaBtn;
        Button registracijaBtn;
        EditText lozinkaEditText;
        EditText korisnickoImeEditText;
        LinearLayout loader;
        TextView nazivKantona;
        /// <summary>
        /// Written only by VratiSkole and read by PrijavaAsync right after awaiting it;
        /// PrijavaAsync resets it to null before each request.
        /// </summary>
        SkoleNastavnikaModel skole;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.login);
            SetTitle(Resource.String.prijava);
            // Initializes Xamarin.Essentials with this activity before its APIs, such as
            // SecureStorage, are used here.
            Platform.Init(this, savedInstanceState);
            CheckInternet checkInternet = new CheckInternet();
            bool isConnected = checkInternet.CheckInternetConection();
            if (!isConnected)
            {
                Toast.MakeText(this, "Uključen je izvanmrežni način rada", ToastLength.Long).Show();
            }
            loader = FindViewById<LinearLayout>(Resource.Id.loader);
            loader.Visibility = Android.Views.ViewStates.Invisible;
            prijavaBtn = FindViewById<Button>(Resource.Id.prijavaBtn);
            lozinkaEditText = FindViewById<EditText>(Resource.Id.lozinkaEditText);
            korisnickoImeEditText = FindViewById<EditText>(Resource.Id.korisnickoImeEditText);
            registracijaBtn = FindViewById<Button>(Resource.Id.registracijaBtn);
            nazivKantona = FindViewById<TextView>(Resource.Id.nazivKantona);
            // Shows an empty label when no canton has been chosen; tapping the label opens
            // KantoniActivity to pick one.
            nazivKantona.Text = Configuration.OdabraniKanton?.Naziv ?? "";
            nazivKantona.Click += NazivKantona_Click;

            prijavaBtn.Click += PrijavaBtn_Click;
            registracijaBtn.Click += RegistracijaBtn_Click;
        }

        private void RegistracijaBtn_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(RegistracijaActivity));
            StartActivity(intent);
        }

        private void NazivKantona_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(KantoniActivity));
            StartActivity(intent);
        }

        public override void OnBackPressed()
        {
            // Clearing SecureStorage removes the saved "oauth_token"; the whole task is then moved
            // back and finished.
            SecureStorage.RemoveAll();
            MoveTaskToBack(true);
            FinishAffinity();
            base.OnBackPressed();
        }

        private async void PrijavaBtn_Click(object sender, EventArgs e)
        {
            // When the result is empty, a new screen has been started, so the button stays
            // disabled and the loader stays visible while this NoHistory activity is replaced.
            prijavaBtn.Enabled = false;
            loader.Visibility = Android.Views.ViewStates.Visible;
            loader.BringToFront();
            // Task.Run keeps the blocking RestSharp calls in PrijavaAsync off the UI thread; the
            // await resumes on the UI thread, so the toast and view changes below run there.
            var toastMessage = await Task.Run(() => PrijavaAsync(korisnickoImeEditText.Text, lozinkaEditText.Text));

            if (toastMessage.Length > 0)
            {
                prijavaBtn.Enabled = true;
                Toast.MakeText(this, toastMessage, ToastLength.Short).Show();
                loader.Visibility = Android.Views.ViewStates.Gone;
            }
        }

        private async Task<string> PrijavaAsync(string username, string password)
        {
            var client = new RestClient(Configuration.ApiUrl);
            // The first call only checks the password; UlogaId 0 is sent, and the response lists
            // the user's roles.
            var request = new RestRequest("/korisnici/{korisnickoIme}/tokeni/provjerilozinku", Method.POST);
            request.RequestFormat = DataFormat.Json;
            var body = new KreirajTokenRequestModel { Lozinka = password, UlogaId = 0 };
            var serializedBody = JsonConvert.SerializeObject(body);

            request.AddParameter("korisnickoIme", username, ParameterType.UrlSegment);

            request.AddParameter("application/json",
                                 serializedBody,
                                 ParameterType.RequestBody);

            IRestResponse response = client.Execute(request);

            var messageToUser = "";
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                var responseModel = JsonConvert.DeserializeObject<UlogaTokenModel>(response.Content);
                // Nastavnik wins whenever present; otherwise the first listed role is used. For
                // example, roles [Roditelj, Nastavnik] give Nastavnik, and [Ucenik, Roditelj] give
                // Ucenik.
                var nastavnikUloga = responseModel.Items.Where(x => x.Naziv == "Nastavnik").FirstOrDefault();
                var ulogaNakonProvjere = responseModel.Items.First();
                if (nastavnikUloga != null)
                {
                    ulogaNakonProvjere = nastavnikUloga;
                }
                // Any other role name ends the login with the access message below, and no token
                // is requested.
                if (ulogaNakonProvjere.Naziv == "Ucenik" || ulogaNakonProvjere.Naziv == "Roditelj" || ulogaNakonProvjere.Naziv == "Nastavnik")
                {
                    // Prijava returns the literal "Nema tokena" on a non-OK status, which is not
                    // JSON, so the login stops here.
                    var tokenResponse = Prijava(username, password, ulogaNakonProvjere.Id);
                    if (tokenResponse == "Nema tokena")
                    {
                        return GetString(Resource.String.neuspjesna_prijava);
                    }
                    var korisnik = JsonConvert.DeserializeObject<TokenModel>(tokenResponse);
                    SQLiteConfig config = new SQLiteConfig();
                    // The token is set before VratiSkole builds its ClientRequest below. The role
                    // name is stored JSON-serialized, quotes included, which is the same form sent
                    // as the "uloga" extra.
                    ClientRequest.Token = korisnik.Id;
                    config.ZapamtiToken(korisnik.Id, JsonConvert.SerializeObject(ulogaNakonProvjere.Naziv), JsonConvert.SerializeObject(korisnik));
                    if (korisnik != null)
                    {
                        config = new SQLiteConfig();
                        config.ZapamtiTokenKorisnika(korisnik, korisnik.Vlasnik);
                        // Stores the raw token response JSON, which OnBackPressed later clears
                        // with RemoveAll.
                        SecureStorage.SetAsync("oauth_token", tokenResponse);
                    }

                    // Jezik 0, 1 and 2 map to the same languages as the spinner positions on the
                    // language screen; any other value falls back to Bosnian Latin, so Jezik 5
                    // gives bs-Latn-BA.
                    switch (korisnik.Vlasnik.Jezik)
                    {
                        case 0:
                            Java.Util.Locale.Default = new Java.Util.Locale("bs", "BA");
                            Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("bs-Latn-BA");
                            break;
                        case 1:
                            Java.Util.Locale.Default = new Java.Util.Locale("hr", "BA");
                            Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("hr-BA");
                            break;
                        case 2:
                            Java.Util.Locale.Default = new Java.Util.Locale("sr", "BA");
                            Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("sr-Cyrl-BA");
                            break;
                        default:
                            Java.Util.Locale.Default = new Java.Util.Locale("bs", "BA");
                            Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("bs-Latn-BA");
                            break;
                    }

                    // This fills the skole field, which is read just below. If the request is
                    // neither Ok nor served from the offline database, skole stays null, also
                    // when an earlier attempt on this screen filled it.
                    skole = null;
                    await VratiSkole();
                    if (skole == null)
                    {
                        return GetString(Resource.String.neuspjesna_prijava);
                    }
                    //Izbor skola
                    config = new SQLiteConfig();
                    // The remembered school is reused only if it is still among the returned
                    // schools. For example, with saved id 7: ids {3, 7} go straight to
                    // MainActivity, while ids {3, 9} open the picker because there are two.
                    var skola = config.GetSkolu();
                    var ids = skole.Items.Select(x => x.Id);
                    if (skola != null && ids.Contains(skola.Id))
                    {
                        var intent = new Intent(this, typeof(MainActivity));
                        intent.PutExtra("uloga", JsonConvert.SerializeObject(ulogaNakonProvjere.Naziv));
                        intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                        intent.PutExtra("skola", JsonConvert.SerializeObject(skola));
                        StartActivity(intent);
                    }
                    else if (skole.Items.Count > 1)
                    {
                        var intent = new Intent(this, typeof(IzborSkoleActivity));
                        intent.PutExtra("uloga", JsonConvert.SerializeObject(ulogaNakonProvjere.Naziv));
                        intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                        intent.PutExtra("skole", JsonConvert.SerializeObject(skole));
                        StartActivity(intent);
                    }
                    else if (skole.Items.Count == 0)
                    {
                        // Having no school means no access, so login stops with that message.
                        return GetString(Resource.String.nemaPristupaGreska);
                    }
                    else
                    {
                        // With exactly one school, it is opened directly and saved for next time.
                        var intent = new Intent(this, typeof(MainActivity));
                        intent.PutExtra("uloga", JsonConvert.SerializeObject(ulogaNakonProvjere.Naziv));
                        intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                        intent.PutExtra("skola", JsonConvert.SerializeObject(skole.Items[0]));
                        config = new SQLiteConfig();
                        config.ZapamtiSkolu(skole.Items[0]);
                        StartActivity(intent);
                    }
                }
                else
                {
                    // Returned so the click handler shows it and re-enables the button.
                    return "Morate biti nastavnik, roditelj ili učenik za pristup aplikaciji";
                }
            }
            else
            {
                // Any non-OK status, including server errors, is reported as a wrong username or
                // password.
                messageToUser = "Pogrešno korisničko ime ili lozinka";
            }

            return messageToUser;

        }

        /// <summary>
        /// Fills skole from the schools endpoint. Content served from the offline database is
        /// accepted as well, and any other status leaves skole unchanged.
        /// </summary>
        public async Task VratiSkole()
        {
            var clientRequest = new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET);
            var clientResponse = await clientRequest.ExecuteAsync();
            if (clientResponse.Status == ClientResponseStatus.Ok || clientResponse.Status == ClientResponseStatus.FromOfflineDatabase)
            {
                skole = JsonConvert.DeserializeObject<SkoleNastavnikaModel>(clientResponse.Content);
                
            }
        }

        /// <summary>
        /// The second call requests a token for the chosen role id. On 200 it returns the raw body
        /// for the caller to deserialize; on any other status it returns the "Nema tokena" marker
        /// that PrijavaAsync checks for.
        /// </summary>
        public string Prijava(string korisnickoIme, string lozinka, int ulogaId)
        {

            var client = new RestClient(Configuration.ApiUrl);
            var request = new RestRequest("/korisnici/{korisnickoIme}/tokeni", Method.POST);
            request.RequestFormat = DataFormat.Json;
            var body = new KreirajTokenRequestModel { Lozinka = lozinka, UlogaId = ulogaId };
            var serializedBody = JsonConvert.SerializeObject(body);
            request.AddParameter("korisnickoIme", korisnickoIme, ParameterType.UrlSegment);
            request.AddParameter("application/json",
                                 serializedBody,
                                 ParameterType.RequestBody);

            IRestResponse response = client.Execute(request);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return response.Content;
            }
            return "Nema tokena";
        }
    }
}
