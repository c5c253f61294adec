/*
 * Launcher screen that decides where the app starts. On every resume a background task loads the
 * stored OAuth token into ClientRequest.Token and reads the saved user and region (kanton) from
 * SQLite. Without a region it opens region selection. With a saved user it checks the server
 * through VratiPostavke and opens either login or the main screen, setting the app language and
 * passing role, user and school along. A continuation on the UI thread then reads the region again
 * and opens region selection or, when no user is held, login. Extras of the starting intent are
 * forwarded to each screen it opens.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Java.Util;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Kantoni;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Activities.Prijava;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.SQLite;
using System;
using System.Globalization;
using System.Threading.Tasks;
namespace SISMobileAndroid.Activities.Splash
{
    /// <summary>
    /// NoHistory keeps this activity out of the back stack, so back from the next screen does not
    /// return to it.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/iconandroid", MainLauncher = true, NoHistory = true, Theme = "@style/SISTheme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        private TokenOffline korisnik;
        private Kanton kanton;
        bool konektovan;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The task is created cold and only started after its continuation is attached below.
            // Its body runs on a worker thread, so it can block on Result calls without freezing
            // the UI.
            Task checkingPrefs = new Task(() =>
            {
                CheckInternet checkInternet = new CheckInternet();
                konektovan = checkInternet.CheckInternetConection();
                try
                {
                    // Result blocks this worker thread until secure storage answers.
                    var oauthToken = Xamarin.Essentials.SecureStorage.GetAsync("oauth_token");

                    var token = JsonConvert.DeserializeObject<TokenModel>(oauthToken.Result);
                    // The token id is set on ClientRequest before VratiPostavke builds its
                    // request.
                    ClientRequest.Token = token.Id;

                    SQLiteConfig mySQLiteConf = new SQLiteConfig();
                    // The user is read from SQLite and the connection is closed right away; a new
                    // SQLiteConfig is opened for each read.
                    korisnik = mySQLiteConf.GetKorisnikAuth();
                    mySQLiteConf.connection.Close();

                    SQLiteConfig mySQLiteKanton = new SQLiteConfig();
                    kanton = mySQLiteKanton.GetKanton();

                    if (kanton == null)
                    {
                        Intent KantoniIntent = new Intent(Application, typeof(KantoniActivity));
                        if (Intent.Extras != null)
                        {
                            KantoniIntent.PutExtras(Intent.Extras);
                        }
                        StartActivity(KantoniIntent);
                        return;
                    }
                    else
                    {
                        // The chosen region is kept in the static Configuration.OdabraniKanton.
                        Configuration.OdabraniKanton = kanton;
                    }

                    mySQLiteKanton.connection.Close();


                    if (korisnik != null)
                    {
                        // The async check is waited on with Result. Any status other than Ok opens
                        // login instead of the main screen.
                        Task<bool> res = VratiPostavke();
                        if (res.Result == false)
                        {

                            Intent PrijavaIntent = new Intent(Application, typeof(PrijavaActivity));
                            if (Intent.Extras != null)
                            {
                                PrijavaIntent.PutExtras(Intent.Extras);
                            }
                            StartActivity(PrijavaIntent);
                            return;
                        }
                        else
                        {
                            // The user's language number sets both the Android locale for
                            // resources and the .NET default culture. 0 and any unknown value give
                            // bs-BA with bs-Latn-BA, 1 gives hr-BA, and 2 gives sr-BA with
                            // sr-Cyrl-BA.
                            var jezik = korisnik.Vlasnik.Jezik;
                            Intent mainIntent = new Intent(this, typeof(MainActivity));
                            switch (jezik)
                            {
                                case 0:
                                    Locale.Default = new Locale("bs", "BA");
                                    Resources.Configuration.Locale = Locale.Default;
                                    // UpdateConfiguration applies the new locale, so resource
                                    // strings loaded later come in that language.
                                    Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("bs-Latn-BA");
                                    break;
                                case 1:
                                    Locale.Default = new Locale("hr", "BA");
                                    Resources.Configuration.Locale = Locale.Default;
                                    Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("hr-BA");
                                    break;
                                case 2:
                                    Locale.Default = new Locale("sr", "BA");
                                    Resources.Configuration.Locale = Locale.Default;
                                    Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("sr-Cyrl-BA");
                                    break;
                                default:
                                    Locale.Default = new Locale("bs", "BA");
                                    Resources.Configuration.Locale = Locale.Default;
                                    Resources.UpdateConfiguration(Resources.Configuration, Resources.DisplayMetrics);
                                    CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("bs-Latn-BA");
                                    break;
                            }
                            // Role and user are passed as JSON strings under "uloga" and
                            // "korisnik".
                            mainIntent.PutExtra("uloga", JsonConvert.SerializeObject(token.Uloga));
                            mainIntent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));

                            SQLiteConfig mySQLiteConfSkola = new SQLiteConfig();
                            // The main screen needs a saved school; without one, login opens
                            // instead.
                            SifarnikModel skola = mySQLiteConfSkola.GetSkolu();
                            if (skola != null)
                            {
                                mainIntent.PutExtra("skola", JsonConvert.SerializeObject(skola));
                            }
                            else
                            {
                                Intent PrijavaIntent = new Intent(Application, typeof(PrijavaActivity));
                                if (Intent.Extras != null)
                                {
                                    PrijavaIntent.PutExtras(Intent.Extras);
                                }
                                StartActivity(PrijavaIntent);
                                return;
                            }
                            // Incoming extras are added last, so for equal keys they replace the
                            // values set above.
                            if (Intent.Extras != null)
                            {
                                mainIntent.PutExtras(Intent.Extras);
                            }
                            StartActivity(mainIntent);
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure in the block lands here, including a missing token on a fresh
                    // install, so this toast can show before the continuation opens the region or
                    // login screen. The user is dropped so that the continuation opens login.
                    korisnik = null;
                    RunOnUiThread(() => Toast.MakeText(this, "Nismo uspjeli dohvatiti Vaše korisničke podatke u izvanmrežnom načinu rada", ToastLength.Short).Show());
                }

                Task.Delay(2000);
            });
            // Runs after the task body ends, whether it finished or threw, on the context captured
            // here in OnResume, which is the UI thread. It reads the region again because the body
            // may have stopped before reading it. It opens login only when korisnik is null, which
            // covers both a missing saved user and the catch path.
            checkingPrefs.ContinueWith((x) =>
            {
                SQLiteConfig mySQLiteKanton = new SQLiteConfig();
                kanton = mySQLiteKanton.GetKanton();
                mySQLiteKanton.connection.Close();
                if (kanton == null)
                {
                    Intent KantoniIntent = new Intent(Application, typeof(KantoniActivity));
                    if (Intent.Extras != null)
                    {
                        KantoniIntent.PutExtras(Intent.Extras);
                    }
                    StartActivity(KantoniIntent);
                    return;
                }
                else
                {
                    Configuration.OdabraniKanton = kanton;
                }

                if (korisnik == null)
                {
                    Intent PrijavaIntent = new Intent(Application, typeof(PrijavaActivity));
                    if (Intent.Extras != null)
                    {
                        PrijavaIntent.PutExtras(Intent.Extras);
                    }
                    StartActivity(PrijavaIntent);
                }
                return;
            }, TaskScheduler.FromCurrentSynchronizationContext());
            checkingPrefs.Start();
        }
        /// <summary>
        /// Sends a GET with no parameters and looks only at the status: Ok gives true and anything
        /// else gives false. The content is ignored.
        /// </summary>
        public async Task<bool> VratiPostavke()
        {
            ClientRequest request = new ClientRequest("ednevnik/ucenici/skole-osobe", RestSharp.Method.GET);
            var response = await request.ExecuteAsync();
            if (response.Status == (ClientResponseStatus.Ok))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
