/*
 * Acts as the main screen after sign-in. OnCreate reads the intent extras (token, user JSON, role,
 * school and target screen) into fields, then builds either the parent/student or the teacher
 * drawer and bottom navigation and loads the students or classes for the chosen school. Those
 * fields (korisnik, uloga, odabraniUcenik, odabranaSkola, razredi) are serialized into the Bundle
 * of every fragment that RefreshFragment, OtvoriFragment and the two navigation listeners put into
 * content_frame. The unread-notification badge is loaded over REST and refreshed again by SignalR
 * callbacks. OnCreate stops the background service and OnDestroy closes the SignalR connection and
 * starts that service again, so exactly one of the two listens at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Push;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Obavjestenja.Fragments;
using SISMobileAndroid.Activities.Ocjene.Fragments;
using SISMobileAndroid.Activities.Odjeljenja.Fragments;
using SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik;
using SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik;
using SISMobileAndroid.Activities.Poruke.Fragments;
using SISMobileAndroid.Activities.Postavke;
using SISMobileAndroid.Activities.Prijava;
using SISMobileAndroid.Activities.Prisustvo.Fragments;
using SISMobileAndroid.Activities.Vladanje.Fragments;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.SignalR;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Notifikacije;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response.SistemPoruka;
using SISMobileAndroid.Models.Response.Ucenici;
using SISMobileAndroid.SignalR;
using SISMobileAndroid.Activities.IzborSkole;
using Xamarin.Essentials;
using SISMobileAndroid.Activities.Notifikacije;
using SISMobileAndroid.Activities.Kalendar.Fragments;
namespace SISMobileAndroid.Activities.Main
{
    /// <summary>
    /// NoHistory keeps this activity out of the activity back stack once the user leaves it, so
    /// going back from a started activity does not return to this instance.
    /// </summary>
    [Activity(Label = "MainActivity", Theme = "@style/SISTheme", NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : AppCompatActivity, BottomNavigationView.IOnNavigationItemSelectedListener, NavigationView.IOnNavigationItemSelectedListener
    {
        #region PROMJENLJIVE

        /// <summary>
        /// Public, like navigation, so code that holds Instance can reach it; SetToolbarBack locks
        /// it closed while the back toolbar is shown.
        /// </summary>
        public DrawerLayout drawerLayout;
        NavigationView navigationView;
        /// <summary>
        /// Its menu is cleared and inflated per role in OnCreate, and SetBottomNavigationVisibility
        /// shows or hides it.
        /// </summary>
        public BottomNavigationView navigation;
        /// <summary>
        /// The hamburger toolbar; SetToolbarBack swaps it with toolbarNazad as the support action
        /// bar, and only one of the two is visible at a time.
        /// </summary>
        Android.Support.V7.Widget.Toolbar toolbar;
        Android.Support.V7.Widget.Toolbar toolbarNazad;


        /// <summary>
        /// Holds the last value passed to SetToolbarBack and starts false, matching the hamburger
        /// toolbar shown at start; OnOptionsItemSelected uses it to choose between going back and
        /// opening the drawer.
        /// </summary>
        bool prijasnjiBack;
        // bool se koristi za detekciju kreiranja navigation menu-a
        // vraca false prije kreiranja menua
        // vraca true nakon kreiranja menua.
        // to se koristi ispod u OnCreateOptionsMenu(IMenu menu)
        bool navigationMenuKreiran = false;
        TextView navHeaderIme;
        TextView navHeaderEmail;
        Spinner uceniciSpinner;
        ImageView navHeaderAvatar;
        Button notifikacijeBtn;
        Button notifikacijeBtnNazad;

        /// <summary>
        /// Name of the screen to open, from the "fragment" extra or from the "tip" of a push; only
        /// OtvoriFragment reads it, and unknown names or null fall back to the dashboard.
        /// </summary>
        string fragment;
        /// <summary>
        /// Set to the newest instance in OnCreate, so code outside the activity reaches whichever
        /// MainActivity was created last.
        /// </summary>
        public static MainActivity Instance { get; set; }
        /// <summary>
        /// Kept exactly as received, a JSON-encoded string, and forwarded unchanged to fragments,
        /// activities and the background service; trenutnaUloga holds the decoded value.
        /// </summary>
        string uloga;
        string trenutnaUloga;
        string korisnikJson;
        TokenModel korisnik;
        NotifikacijeListModel notifikacije;
        /// <summary>
        /// Starts as the first student of the filtered list and is replaced by the spinner; it
        /// stays null for teachers, so their fragments receive the JSON text "null".
        /// </summary>
        UceniciRoditeljaListModelItem odabraniUcenik;
        /// <summary>
        /// Comes from the "skola" extra or, failing that, from the school saved in SQLite; it
        /// filters the student list and supplies skolaId to VratiOdjeljenja.
        /// </summary>
        public SifarnikModel odabranaSkola;
        UceniciRoditeljaListModel ucenici;
        List<string> uceniciImena;
        /// <summary>
        /// Filled asynchronously by VratiOdjeljenja; OnCreateOptionsMenu builds the class submenus
        /// from its two lists, and the drawer handler indexes into them by submenu position.
        /// </summary>
        RazrediNastavnikaRazrednika razredi;
        SkoleNastavnikaModel skole;
        TextView notifCount;
        TextView notifCountNazad;
        bool signalrCount = false;

        private bool isServiceRunning;

        #endregion

        #region METODE

        #region  LIFECYCLE METODE
        /// <summary>
        /// Everything read here (token, korisnik, uloga, school) must be in place before
        /// RefreshFragment runs, because every fragment's arguments are serialized from these
        /// fields.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            Instance = this;

            // Without a connection it only warns; the requests below still run.
            CheckInternet checkInternet = new CheckInternet();
            bool isConnected = checkInternet.CheckInternetConection();

            if (isConnected == false)
            {
                Toast.MakeText(this, GetText(Resource.String.int_connection), ToastLength.Long).Show();
            }

            //provjeriti da li intent ima ikakvih dodatnih poruka
            var token = Intent.GetStringExtra("token");
            // The token is applied to the shared ClientRequest.Token only when it is non-empty and
            // not the literal text "null"; otherwise whatever token was set before is kept.
            if (token != "null" && token != null && token != "")
            {
                ClientRequest.Token = token;
            }

            // This is a string resource id, and Toast.MakeText has an overload that resolves it to
            // the text.
            var errorText = Resource.String.data_error;

            korisnikJson = Intent.GetStringExtra("korisnik");
            // The literal "null" is what JsonConvert produces for a null object, so both forms
            // mean no user; korisnik then stays null and later uses of it are guarded by null
            // checks.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, errorText, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            uloga = Intent.GetStringExtra("uloga");
            if (uloga == null)
            {
                Toast.MakeText(this, errorText, ToastLength.Short).Show();
            }

            string sendContent = Intent.GetStringExtra("sendContent");
            if (uloga == null)
            {
                Toast.MakeText(this, errorText, ToastLength.Short).Show();
            }

            // When no school came with the intent, the school stored locally through SQLiteConfig
            // is used, and a toast appears only if neither source has one.
            string skola = Intent.GetStringExtra("skola");
            if (skola == "null" || skola == null)
            {
                SQLiteConfig sQLiteConfig = new SQLiteConfig();
                odabranaSkola = sQLiteConfig.GetSkolu();

                if (odabranaSkola == null)
                {
                    Toast.MakeText(this, errorText, ToastLength.Short).Show();
                }
            }
            else
            {
                odabranaSkola = JsonConvert.DeserializeObject<SifarnikModel>(skola);
            }

            fragment = Intent.GetStringExtra("fragment");

            // side navigation
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetTitleTextColor(System.Drawing.Color.White.ToArgb());
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDefaultDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_hamburger);
            SupportActionBar.SetDisplayShowTitleEnabled(true);
            // The toggle ties the drawer to the toolbar's home button; SyncState sets the
            // indicator to match the drawer's current open or closed state.
            Android.Support.V7.App.ActionBarDrawerToggle drawerToggle = new Android.Support.V7.App.ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.abc_capital_off, Resource.String.abc_capital_on);
            drawerToggle.SyncState();

            // dugme za notifikacije poruke
            notifikacijeBtn = FindViewById<Button>(Resource.Id.notifikacijeBtn);
            // The same handler is attached to the button on the back toolbar, so both badges open
            // the notifications screen.
            notifikacijeBtn.Click += NotifikacijeBtn_Click;

            // toolbar za ostale manje fragmente
            toolbarNazad = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbarNazad);
            toolbarNazad.SetTitleTextColor(System.Drawing.Color.White.ToArgb());

            // The cast expects ic_back to be a bitmap drawable; its bitmap is rescaled below into
            // a square icon.
            Drawable drawable = Android.Support.V4.Content.ContextCompat.GetDrawable(this, Resource.Drawable.ic_back);
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;
            int rozmjer_icona = 60;
            //nize tri linije koda su dodane kako bi se icon sa navigation menu-a uredio na tablets uredjajima
            int width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, rozmjer_icona, Application.Context.Resources.DisplayMetrics);
            int screenWidth = Convert.ToInt16(Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width);
            if (screenWidth >= 1080)
            {
                width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Application.Context.Resources.DisplayMetrics);
            }
            if (screenWidth >= 1440)
            {
                width = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Application.Context.Resources.DisplayMetrics);
            }
            Drawable icon = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, width, width, true));

            toolbarNazad.NavigationIcon = icon;
            notifikacijeBtnNazad = FindViewById<Button>(Resource.Id.notifikacijeBtnNazad);
            notifikacijeBtnNazad.Click += NotifikacijeBtn_Click;

            // The role arrives JSON-encoded, so a value such as "\"Roditelj\"" decodes to
            // Roditelj; the branches below compare against the decoded text.
            trenutnaUloga = JsonConvert.DeserializeObject<string>(uloga);

            // Parents and students share the same layout: a header with a student spinner and the
            // full bottom menu.
            if (trenutnaUloga == "Roditelj" || trenutnaUloga == "Ucenik")
            {
                navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
                // ovo ispod je bitno kako bi se prikazali svi itemi
                navigationView.BringToFront();
                navigationView.InflateHeaderView(Resource.Layout.nav_header_main);
                // SetupDrawerContent adds one selection handler and the next line adds a second
                // one, so a drawer tap runs both: one closes the drawer and the other acts on the
                // item.
                SetupDrawerContent(navigationView);
                navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

                navigation = FindViewById<BottomNavigationView>(Resource.Id.navigation);
                // The menu is cleared before inflating so that only this role's items are present.
                navigation.Menu.Clear();
                navigation.InflateMenu(Resource.Menu.bottom_navigation);
                navigation.SetOnNavigationItemSelectedListener(this);

                View headerView = navigationView.GetHeaderView(0);
                navHeaderIme = (TextView)headerView.FindViewById(Resource.Id.nav_header_ime);
                navHeaderEmail = (TextView)headerView.FindViewById(Resource.Id.nav_header_email);
                uceniciSpinner = (Spinner)headerView.FindViewById(Resource.Id.uceniciSpinner);
                TextView odabraniUcenikIme = (TextView)headerView.FindViewById(Resource.Id.odabraniUcenik);
                odabraniUcenikIme.SetTextColor(Android.Graphics.Color.White);
                TextView skolaIme = (TextView)headerView.FindViewById(Resource.Id.nav_header_skola_ime);
                // The student list is already filtered to the selected school. Its first student
                // is what every fragment receives until the spinner changes it; with no list or no
                // student there, the fragments get none and the spinner stays empty.
                ucenici = VratiListuUcenika();

                odabraniUcenik = ucenici?.FilterLista.FirstOrDefault();

                // The names are added in the same order as FilterLista, so a spinner position is
                // also the index into FilterLista used in UceniciSpinner_ItemSelected.
                uceniciImena = new List<string>();
                if (ucenici != null)
                {
                    foreach (var ucenik in ucenici.FilterLista)
                    {
                        uceniciImena.Add(ucenik.ImeIPrezime);
                    }
                }

                if (korisnik != null)
                {
                    navHeaderIme.Text = korisnik.Vlasnik.PunoIme;
                    navHeaderEmail.Text = korisnik.Vlasnik.Email;
                }
                if (odabranaSkola != null)
                {
                    skolaIme.Text = odabranaSkola.Naziv;
                }

                uceniciSpinner.ItemSelected += UceniciSpinner_ItemSelected;
                var uceniciImeAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, uceniciImena);
                uceniciImeAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);

                uceniciSpinner.Adapter = uceniciImeAdapter;
                navHeaderAvatar = (ImageView)headerView.FindViewById(Resource.Id.avatarImage);

                // Not awaited: OnCreate continues and the avatar is filled in when the image
                // request finishes.
                PostaviSliku();
            }
            else if (trenutnaUloga == "Nastavnik")
            {
                // Started without awaiting, and before navigationView is assigned below; when it
                // succeeds it clears the drawer menu and asks for it to be rebuilt with the
                // teacher's classes.
                VratiOdjeljenja();

                navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
                // ovo ispod je bitno kako bi se prikazali svi itemi
                navigationView.BringToFront();
                // The teacher header has no student spinner, so odabraniUcenik is never set on
                // this path.
                navigationView.InflateHeaderView(Resource.Layout.nav_header_main_nastavnik);
                SetupDrawerContent(navigationView);
                navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

                navigation = FindViewById<BottomNavigationView>(Resource.Id.navigation);
                navigation.Menu.Clear();
                navigation.InflateMenu(Resource.Menu.bottom_navigation_nastavnik);
                navigation.SetOnNavigationItemSelectedListener(this);

                View headerView = navigationView.GetHeaderView(0);
                navHeaderIme = (TextView)headerView.FindViewById(Resource.Id.nav_header_ime);
                navHeaderEmail = (TextView)headerView.FindViewById(Resource.Id.nav_header_email);
                TextView skolaIme = (TextView)headerView.FindViewById(Resource.Id.nav_header_skola_ime);

                if (korisnik != null)
                {
                    navHeaderIme.Text = korisnik.Vlasnik.PunoIme;
                    navHeaderEmail.Text = korisnik.Vlasnik.Email;
                }
                if (odabranaSkola != null)
                {
                    skolaIme.Text = odabranaSkola.Naziv;
                }

                navHeaderAvatar = (ImageView)headerView.FindViewById(Resource.Id.avatarImage);
                PostaviSliku();
            }

            // AppCenter.Configured turns true once AppCenter.Start below has run in this process,
            // so an activity created again later does not register a second push handler.
            if (!AppCenter.Configured)
            {
                Push.PushNotificationReceived += (sender, e) =>
                {
                    // The "tip" entry of the push's custom data names the screen; it is stored in
                    // fragment so the next OtvoriFragment call opens that screen, and new-message
                    // pushes ("novaporuka") get no local notification here.
                    var tip = "";
                    if (e.CustomData != null)
                    {
                        foreach (var key in e.CustomData.Keys)
                        {
                            if (key == "tip")
                                tip = e.CustomData[key];
                        }
                    }

                    fragment = tip;
                    if (tip != "novaporuka")
                    {
                        var notificationHandler = new NotificationHandler();
                        notificationHandler.Show(e.Title, e.Message, 0, DateTime.Now, 0, uloga, korisnikJson, tip, false, ClientRequest.Token);
                    }
                };
            }

            // On a fresh activity no tagged fragment is visible yet, so this reaches
            // OtvoriFragment, which opens the screen named by fragment or the dashboard.
            RefreshFragment();
            // The badge views must be found before VratiNotifikacije, which writes the unread
            // count into them.
            notifCount = FindViewById<TextView>(Resource.Id.notifCount);
            notifCountNazad = FindViewById<TextView>(Resource.Id.notifCountNazad);
            VratiNotifikacije();


            // Starts App Center with the Push, Analytics and Crashes services; this is what makes
            // AppCenter.Configured true for the check above.
            AppCenter.Start("<APP_CENTER_APP_SECRET>",
                   typeof(Push), typeof(Analytics), typeof(Crashes));


            if (korisnik != null)
            {
                // The user name is sent both as a custom property and as the user id, and
                // KreirajAudience then makes sure an audience for that name exists.
                CustomProperties customProperties = new CustomProperties();
                customProperties.Set("username", korisnik.Vlasnik.KorisnickoIme); 
                AppCenter.SetCustomProperties(customProperties);
                AppCenter.SetUserId(korisnik.Vlasnik.KorisnickoIme);
                KreirajAudience(korisnik.Vlasnik.KorisnickoIme);
            }
            // The background service listens only while this activity is gone.
            StopService(new Intent(ApplicationContext, typeof(Helpers.BackgroundService.BackgroundService)));
            // Not awaited: the connection and its message handlers are set up in the background
            // while the activity finishes creating.
            var taskSignalR = ConnectToSignalR();
        }
        /// <summary>
        /// Both requests run synchronously inside OnCreate. The audience is created with a PUT only
        /// when the GET in AudiencePostoji does not return 200, and the PUT's response is not
        /// checked.
        /// </summary>
        public void KreirajAudience(string korisnickoIme)
        {

            var client = new RestClient("https://appcenter.ms/api/v0.1/apps/example-owner/School-Information-System");
            var postoji = AudiencePostoji(client, korisnickoIme);

           if(!postoji)
            {
                // The user name is escaped for the URL path; a null name becomes an empty segment.
                RestRequest restRequest = new RestRequest($"/analytics/audiences/{Uri.EscapeDataString(korisnickoIme ?? "")}", Method.PUT);
                var audience = new Audience()
                {
                    definition= $"username eq '{korisnickoIme?.Replace("'", "''")}'",
                    description= $"{korisnickoIme}",
                    custom_properties = new CustomProp()
                    {
                        username = "string"
                    }
                };
                var stringPayload = JsonConvert.SerializeObject(audience);
                restRequest.AddParameter("application/json", stringPayload, ParameterType.RequestBody);
                restRequest.AddParameter("X-API-Token", "<APP_CENTER_API_TOKEN>", ParameterType.HttpHeader);
                client.Execute(restRequest);
            }
        }
        /// <summary>
        /// Returns true only for HTTP 200; any other status, including a request that never reached
        /// the server, reports the audience as missing, and the caller then tries to create it.
        /// </summary>
        public bool AudiencePostoji(RestClient klijent, string korisnickoIme)
        {
            RestRequest restRequest = new RestRequest($"/analytics/audiences/{Uri.EscapeDataString(korisnickoIme ?? "")}", Method.GET);
            restRequest.AddParameter("X-API-Token", "<APP_CENTER_API_TOKEN>", ParameterType.HttpHeader);
            IRestResponse response = klijent.Execute(restRequest);
            if(response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Passes the current token together with the raw role and user JSON, which is what the
        /// service receives in place of this activity's state; it is called from OnDestroy.
        /// </summary>
        private void StartBackgroundDataRefreshService()
        {
            Intent backgroundService = new Intent(ApplicationContext, typeof(Helpers.BackgroundService.BackgroundService));
            backgroundService.PutExtra("token", ClientRequest.Token);
            backgroundService.PutExtra("uloga", uloga);
            backgroundService.PutExtra("korisnikJson", korisnikJson);
            StartService(backgroundService);
        }
        /// <summary>
        /// A result served from the offline database is accepted just like a live one; the parsed
        /// schools are only stored in skole.
        /// </summary>
        public void VratiSkole()
        {
            ClientRequest client = new ClientRequest("/ednevnik/ucenici/skole-osobe", Method.GET);
            ClientResponse response = client.Execute();
            if (response.Status == ClientResponseStatus.Ok || response.Status == ClientResponseStatus.FromOfflineDatabase)
            {
                skole = JsonConvert.DeserializeObject<SkoleNastavnikaModel>(response.Content);
            }
        }
        /// <summary>
        /// Does nothing without a token. A new connection replaces the shared
        /// ClientRequest.signalRConnection, and the handlers are registered only after Connect
        /// completes.
        /// </summary>
        public async Task ConnectToSignalR()
        {
            if (ClientRequest.Token != null)
            {
                ClientRequest.signalRConnection = new SignalRConnection(ClientRequest.Token);
                await ClientRequest.signalRConnection.Connect();

                ClientRequest.signalRConnection.connection.On<NotifikacijeModel>("receiveMessage", (NotifikacijeModel message) =>
                {
                    if (message != null)
                    {
                        // Every received message except the generic new-message text is shown as a
                        // local notification.
                        if (message.Poruka != "Dobili ste novu poruku")
                        {
                            var notificationHandler = new NotificationHandler();
                            notificationHandler.Show(message.Poruka, message.Poruka, message.NotifikacijaId, DateTime.Now,
                                0, uloga, korisnikJson, "", false, ClientRequest.Token);
                        }
                    }

                    // The badge is reloaded unless the chat fragment is on screen; RunOnUiThread
                    // is needed because the callback can arrive off the UI thread and
                    // VratiNotifikacije writes to views.
                    var hasFrag = SupportFragmentManager.FindFragmentByTag("chat");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        RunOnUiThread(() =>
                        {
                            VratiNotifikacije();
                        });
                    }

                });
                // Chat messages raise a notification and a badge refresh only while the chat
                // screen is not visible; the "novaporuka" tip is the same name OtvoriFragment maps
                // to the messages screen.
                ClientRequest.signalRConnection.connection.On<PorukaListModelItem>("receiveChatMessage", (PorukaListModelItem message) =>
                {
                    var hasFrag = SupportFragmentManager.FindFragmentByTag("chat");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var notificationHandler = new NotificationHandler();
                        notificationHandler.Show(message.Korisnik.ImePrezime, message.Sadrzaj, message.Id, DateTime.Now,
                                    0, uloga, korisnikJson, "novaporuka", false, ClientRequest.Token);

                        RunOnUiThread(() =>
                        {
                            VratiNotifikacije();
                        });
                    }
                });
            }
        }

        #endregion

        #region OSTALE METODE
        /// <summary>
        /// Reads korisnik.Vlasnik directly, so korisnik must already be deserialized; without a
        /// profile document id the header keeps its default image.
        /// </summary>
        public async Task PostaviSliku()
        {
            if (korisnik.Vlasnik.SlikaProfilaDokumentId.HasValue)
            {
                AvatarImage avatarImage = new AvatarImage();

                Bitmap bitmap = await avatarImage.GetProfileImage(korisnik.Vlasnik.SlikaProfilaDokumentId.Value);

                //ako je korisnik uploadovao sliku profila s interneta, kreiraj mu round image od te slike
                Bitmap roundedBitmap = avatarImage.CreateRoundedBitmap(bitmap);
                navHeaderAvatar.SetImageBitmap(roundedBitmap);
            }
        }

        /// <summary>
        /// Returns the parent's students restricted to those enrolled at odabranaSkola (all of them
        /// when no school is known). When the request fails, the activity layout is reset and null
        /// is returned.
        /// </summary>
        public UceniciRoditeljaListModel VratiListuUcenika()
        {
            ClientRequest client = new ClientRequest("/ednevnik/ucenici/ucenici-roditelja", Method.GET);
            ClientResponse response = client.Execute();
            if (response.IsOkNotEmpty())
            {
                var listaUcenika = JsonConvert.DeserializeObject<UceniciRoditeljaListModel>(response.Content);

                // A student is kept when any of its schools has odabranaSkola's id: with school 7
                // selected, a student enrolled at schools 3 and 7 stays and one enrolled only at 5
                // is dropped.
                listaUcenika.FilterLista = listaUcenika.FilterLista.Where(x => odabranaSkola == null || x.Skole.Select(y => y.SkolaId).Contains(odabranaSkola.Id)).ToList();

                return listaUcenika;
            }
            else
            {
                this.SetContentView(Resource.Layout.activity_main);
                return null;

            }
        }

        /// <summary>
        /// Synchronous GET for up to 100 notifications. The badge shows Neotvorenih and is hidden
        /// at zero; Invisible rather than Gone keeps the badge's space in the layout. A failed
        /// request leaves the badge as it was.
        /// </summary>
        public void VratiNotifikacije()
        {
            ClientRequest client = new ClientRequest("/notifikacije/", Method.GET);
            client.AddParameter("count", 100, ParameterType.QueryString);
            ClientResponse response = client.Execute();
            if (response.IsOkNotEmpty())
            {
                notifikacije = JsonConvert.DeserializeObject<NotifikacijeListModel>(response.Content);
                notifCount.Text = notifikacije.Neotvorenih.ToString();
                notifCountNazad.Text = notifikacije.Neotvorenih.ToString();

                if (notifikacije.Neotvorenih == 0)
                {
                    notifCount.Visibility = ViewStates.Invisible;
                    notifCountNazad.Visibility = ViewStates.Invisible;
                }
                else
                {
                    notifCount.Visibility = ViewStates.Visible;
                    notifCountNazad.Visibility = ViewStates.Visible;
                }
            }
        }

        /// <summary>
        /// Needs odabranaSkola, whose Id is the skolaId query value. After a successful load,
        /// InvalidateOptionsMenu makes Android call OnCreateOptionsMenu again, which rebuilds the
        /// drawer because the flag was reset.
        /// </summary>
        public async Task VratiOdjeljenja()
        {
            ClientRequest client = new ClientRequest("razred/razredinastavnikarazrednika", Method.GET);
            client.AddParameter("skolaId", odabranaSkola.Id, ParameterType.QueryString);
            ClientResponse response = await client.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                razredi = JsonConvert.DeserializeObject<RazrediNastavnikaRazrednika>(response.Content);
                // The drawer menu may already be built without the classes: build it again.
                navigationMenuKreiran = false;
                navigationView.Menu.Clear();
                InvalidateOptionsMenu();
            }
        }


        /// <summary>
        /// Replaces whichever tagged fragment is currently visible with a new instance of the same
        /// kind built from the current fields, so that a newly chosen student takes effect; for
        /// example, switching to the second child while grades are open gives a new OcjeneFragment
        /// for that child. Tags are checked in a fixed order and the first visible one wins. When
        /// none of them is visible, as on the first call or while a class or chat fragment is
        /// shown, OtvoriFragment chooses the screen. Each replacement also adds a back stack entry.
        /// </summary>
        public void RefreshFragment()
        {
            var args = new Bundle();
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

            var hasFrag = SupportFragmentManager.FindFragmentByTag("dashboard");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new Activities.Dashboard.Fragments.DashboardFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "dashboard");
                fragmentTransaction.AddToBackStack("dashboard");
                fragmentTransaction.Commit();
                return;
            }

            hasFrag = SupportFragmentManager.FindFragmentByTag("ocjene");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new Activities.Ocjene.Fragments.OcjeneFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "ocjene");
                fragmentTransaction.AddToBackStack("ocjene");
                fragmentTransaction.Commit();
                return;
            }

            hasFrag = SupportFragmentManager.FindFragmentByTag("prisustvo");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new PrisustvoFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "prisustvo");
                fragmentTransaction.AddToBackStack("prisustvo");
                fragmentTransaction.Commit();
                return;
            }

            hasFrag = SupportFragmentManager.FindFragmentByTag("vladanje");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new VladanjeFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "vladanje");
                fragmentTransaction.AddToBackStack("vladanje");
                fragmentTransaction.Commit();
                return;
            }

            // The notices fragment is created without arguments, here and in OtvoriFragment.
            hasFrag = SupportFragmentManager.FindFragmentByTag("obavjestenja");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new Activities.Obavjestenja.Fragments.ObavjestenjaFragment();

                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "obavjestenja");
                fragmentTransaction.AddToBackStack("obavjestenja");
                fragmentTransaction.Commit();
                return;
            }

            // The messages fragment receives only the user, so changing the student does not
            // change what it shows.
            hasFrag = SupportFragmentManager.FindFragmentByTag("poruke");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new Activities.Poruke.Fragments.PorukeFragment();

                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                newFrag.Arguments = args; // this is rather important
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "poruke");
                fragmentTransaction.AddToBackStack("poruke");
                fragmentTransaction.Commit();
                return;
            }

            hasFrag = SupportFragmentManager.FindFragmentByTag("odjeljenja");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new OdjeljenjaFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "odjeljenja");
                fragmentTransaction.AddToBackStack("odjeljenja");
                fragmentTransaction.Commit();
                return;
            }

            hasFrag = SupportFragmentManager.FindFragmentByTag("kalendar");
            if (hasFrag != null && hasFrag.IsVisible)
            {
                var newFrag = new KalendarFragment();

                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "kalendar");
                fragmentTransaction.AddToBackStack("kalendar");
                fragmentTransaction.Commit();
                return;
            }

            OtvoriFragment(args, fragmentTransaction);
        }

        /// <summary>
        /// Reuses the bundle and the still uncommitted transaction begun by RefreshFragment. It
        /// maps fragment to a screen: novaporuka to messages, izostanci to attendance, ocjena or
        /// nedovoljnaocjena to grades, vladanje, objavjestenje to notices, odjeljenja and kalendar,
        /// and anything else, including null, to the dashboard. Every branch except notices also
        /// hides the back toolbar.
        /// </summary>
        public void OtvoriFragment(Bundle args, Android.Support.V4.App.FragmentTransaction fragmentTransaction)
        {
            if (fragment == "novaporuka")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new Activities.Poruke.Fragments.PorukeFragment();
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                newFrag.Arguments = args; 
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "poruke");
                fragmentTransaction.AddToBackStack("poruke");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "izostanci")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new PrisustvoFragment();
                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args; // this is rather important
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "prisustvo");
                fragmentTransaction.AddToBackStack("prisustvo");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "ocjena" || fragment == "nedovoljnaocjena")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new OcjeneFragment();
                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args; // this is rather important
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "ocjene");
                fragmentTransaction.AddToBackStack("ocjene");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "vladanje")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new VladanjeFragment();
                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                newFrag.Arguments = args; 
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "vladanje");
                fragmentTransaction.AddToBackStack("vladanje");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "objavjestenje")
            {
                var newFrag = new Activities.Obavjestenja.Fragments.ObavjestenjaFragment();
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "obavjestenja");
                fragmentTransaction.AddToBackStack("obavjestenja");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "odjeljenja")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new OdjeljenjaFragment();
                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "odjeljenja");
                fragmentTransaction.AddToBackStack("odjeljenja");
                fragmentTransaction.Commit();
                return;
            }

            if (fragment == "kalendar")
            {
                toolbarNazad.Visibility = ViewStates.Gone;
                var newFrag = new KalendarFragment();
                args.PutString("uloga", uloga);
                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                newFrag.Arguments = args;
                fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "kalendar");
                fragmentTransaction.AddToBackStack("kalendar");
                fragmentTransaction.Commit();
                return;
            }

            toolbarNazad.Visibility = ViewStates.Gone;
            var newFragment = new Activities.Dashboard.Fragments.DashboardFragment();
            args.PutString("uloga", uloga);
            args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
            newFragment.Arguments = args;
            fragmentTransaction.Replace(Resource.Id.content_frame, newFragment, "dashboard");
            fragmentTransaction.AddToBackStack("dashboard");
            fragmentTransaction.Commit();
        }

        /// <summary>
        /// Passes the list from the last VratiNotifikacije call as JSON; if none has loaded yet it
        /// is sent as "null".
        /// </summary>
        private void NotifikacijeBtn_Click(object sender, EventArgs e)
        {
            Intent notifIntent = new Intent(this, typeof(NotifikacijeActivity));
            notifIntent.PutExtra("notifikacije", JsonConvert.SerializeObject(notifikacije));
            notifIntent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            notifIntent.PutExtra("uloga", uloga);
            StartActivity(notifIntent);
        }

        void UceniciSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position indexes FilterLista directly because the adapter was built from
            // that list in the same order. The current fragment is then rebuilt for the chosen
            // student.
            odabraniUcenik = ucenici.FilterLista[e.Position];
            RefreshFragment();
            drawerLayout.CloseDrawers();
        }

        /// <summary>
        /// Drawer items for help, settings and school choice start an activity, and sign-out clears
        /// SecureStorage and finishes every activity in the task before the sign-in screen is
        /// started. Class entries open a teacher or homeroom fragment in place.
        /// </summary>
        void NavigationView_NavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        {
            IMenuItem menuItem = e.MenuItem;
            menuItem.SetChecked(!menuItem.IsChecked);

            Intent intent = null;

            bool razredOdjeljenje = false;

            switch (menuItem.ItemId)
            {
                case Resource.Id.nav_item_pomoc:
                    intent = new Intent(this, typeof(PomocActivity));
                    intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                    intent.PutExtra("uloga", uloga);
                    break;
                case Resource.Id.nav_item_odjava:
                    // RemoveAll deletes everything the app kept in secure storage; FinishAffinity
                    // then closes this activity and those below it in the task, so back cannot
                    // return to them.
                    Xamarin.Essentials.SecureStorage.RemoveAll();
                    intent = new Intent(this, typeof(PrijavaActivity));
                    this.FinishAffinity();
                    break;
                case Resource.Id.nav_item_postavke:
                    intent = new Intent(this, typeof(PostavkeActivity));
                    intent.PutExtra("uloga", uloga);
                    intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                    break;
                case Resource.Id.nav_item_izbor_skole:
                    intent = new Intent(this, typeof(IzborSkoleActivity));
                    intent.PutExtra("uloga", uloga);
                    intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                    break;
                // stavke odjeljenja se dodaju dinamicki (NazivOdjeljenja + " " + Predmet) i nemaju svoj kljuc
                case 0:
                    var parentItem = navigationView.Menu.FindItem(Resource.Id.nav_item_odjeljenja);
                    var subMenu = parentItem.SubMenu;
                    int submenuIndex = -1;
                    // The match is by reference, and position i equals the index in
                    // RazrediNastavnika because OnCreateOptionsMenu added the items in list order:
                    // the third entry opens RazrediNastavnika[2].
                    for (int i = 0; i < subMenu.Size(); i++)
                    {
                        if (menuItem == subMenu.GetItem(i))
                        {
                            submenuIndex = i;

                            var odjeljenje = razredi.RazrediNastavnika[i];
                            razredOdjeljenje = true;
                            var newFrag = new NastavnikFragment();

                            var args = new Bundle();
                            args.PutString("odjeljenje", JsonConvert.SerializeObject(odjeljenje));
                            args.PutString("uloga", uloga);
                            args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                            newFrag.Arguments = args;
                            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, newFrag, "nastavnik").AddToBackStack("nastavnik").Commit();
                            break;
                        }
                    }

                    // Only when the item is not in the teaching submenu is the homeroom submenu
                    // searched, mapping the position in the same way into RazrediRazrednika.
                    if (submenuIndex == -1)
                    {
                        parentItem = navigationView.Menu.FindItem(Resource.Id.nav_item_razrednik);
                        subMenu = parentItem.SubMenu;
                        for (int i = 0; i < subMenu.Size(); i++)
                        {
                            if (menuItem == subMenu.GetItem(i))
                            {
                                var odjeljenje = razredi.RazrediRazrednika[i];
                                razredOdjeljenje = true;
                                var newFrag = new RazrednikFragment();

                                var args = new Bundle();
                                args.PutString("odjeljenje", JsonConvert.SerializeObject(odjeljenje));
                                args.PutString("uloga", uloga);
                                args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                                newFrag.Arguments = args;
                                SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, newFrag, "razrednik").AddToBackStack("razrednik").Commit();
                                break;
                            }
                        }
                    }
                    break;
                // The parent entries only expand their submenus.
                case Resource.Id.nav_item_odjeljenja:
                    break;
                case Resource.Id.nav_item_razrednik:
                    break;
            }

            // Class entries have already opened their fragment; every other item starts the
            // activity chosen above, with korisnik added (again, for the items that set it
            // already).
            if (!razredOdjeljenje)
            {
                intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                StartActivity(intent);
            }
        }
        /// <summary>
        /// Makes either the back toolbar or the hamburger toolbar the support action bar. The swap
        /// happens only when back differs from the previous call, and the title is updated every
        /// time: calling (true, "Ocjene") twice swaps once and then just sets the title. In back
        /// mode the drawer is locked closed so it cannot be swiped open.
        /// </summary>
        public void SetToolbarBack(bool back, string title)
        {
            //samo ce mijenjati toolbar, ako se razlikuje od prethodnog
            if (back != prijasnjiBack)
            {
                prijasnjiBack = back;

                if (back) // dodati back button i izbrisati hamburger
                {
                    SetSupportActionBar(toolbarNazad);
                    SupportActionBar.SetDisplayShowTitleEnabled(true);
                    Title = title;
                    toolbarNazad.Visibility = ViewStates.Visible;
                    toolbar.Visibility = ViewStates.Gone;
                    drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
                }
                else // ukloniti back button i vratiti hamburger
                {
                    drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);

                    toolbarNazad.Visibility = ViewStates.Gone;

                    SetSupportActionBar(toolbar);
                    SupportActionBar.SetDisplayShowTitleEnabled(true);
                    Title = title;

                    toolbar.Visibility = ViewStates.Visible;
                }
            }
            SupportActionBar.Title = title;
        }

        /// <summary>
        /// Gone removes the bar from the layout, so the content area takes over its space.
        /// </summary>
        public void SetBottomNavigationVisibility(bool visible)
        {
            if (visible)
                navigation.Visibility = ViewStates.Visible;
            else
                navigation.Visibility = ViewStates.Gone;
        }

        private void RemoveClickEvent(Drawable d)
        {
            FieldInfo fieldInfoField = typeof(Java.Util.ResourceBundle.Control).GetField("EventClick", BindingFlags.Static | BindingFlags.NonPublic);
            object eventClickObject = fieldInfoField.GetValue(d);

            PropertyInfo propertyInfo = d.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic);
            EventHandlerList eventHandlerList = (EventHandlerList)propertyInfo.GetValue(d, null);
            eventHandlerList.RemoveHandler(eventClickObject, eventHandlerList[eventClickObject]);
        }

        /// <summary>
        /// Calls the base implementation directly, so a fragment's IBackButtonListener is not
        /// consulted.
        /// </summary>
        private void Toolbar_NavigationClick(object sender, Android.Support.V7.Widget.Toolbar.NavigationClickEventArgs e)
        {
            base.OnBackPressed();
        }
        #endregion

        #region BottomNavigation i NavigationView
        /// <summary>
        /// Handles the bottom bar. Each tab replaces the content only when its tagged fragment is
        /// not already visible, so tapping the current tab does nothing; when nothing is replaced
        /// the transaction is left uncommitted, which has no effect. Returning true marks the item
        /// as selected, and an unknown id returns false so the selection does not change.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();

            switch (item.ItemId)
            {
                case Resource.Id.navigation_dashboard: // Doma
                    var hasFrag = SupportFragmentManager.FindFragmentByTag("dashboard");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new Activities.Dashboard.Fragments.DashboardFragment();
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                        args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                        newFrag.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "dashboard");
                        fragmentTransaction.AddToBackStack("dashboard");
                        fragmentTransaction.Commit();
                    }
                    break;

                case Resource.Id.navigation_grades: // Ocjene
                    hasFrag = SupportFragmentManager.FindFragmentByTag("ocjene");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new OcjeneFragment();
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                        args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                        newFrag.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "ocjene");
                        fragmentTransaction.AddToBackStack("ocjene");
                        fragmentTransaction.Commit();
                    }
                    break;

                case Resource.Id.navigation_absence: // Prisustvo
                    hasFrag = SupportFragmentManager.FindFragmentByTag("prisustvo");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new PrisustvoFragment();
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                        args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                        newFrag.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "prisustvo");
                        fragmentTransaction.AddToBackStack("prisustvo");
                        fragmentTransaction.Commit();
                    }
                    break;

                case Resource.Id.navigation_behaviour: // Vladanje
                    hasFrag = SupportFragmentManager.FindFragmentByTag("vladanje");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new VladanjeFragment();
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                        args.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
                        newFrag.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "vladanje");
                        fragmentTransaction.AddToBackStack("vladanje");
                        fragmentTransaction.Commit();
                    }
                    break;

                case Resource.Id.navigation_messages: // Poruke

                    hasFrag = SupportFragmentManager.FindFragmentByTag("poruke");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new Activities.Poruke.Fragments.PorukeFragment();
                        var args = new Bundle();

                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                        newFrag.Arguments = args; // this is rather important
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "poruke");
                        fragmentTransaction.AddToBackStack("poruke");
                        fragmentTransaction.Commit();
                    }
                    break;

                case Resource.Id.navigation_classes: // Odjeljenja
                    hasFrag = SupportFragmentManager.FindFragmentByTag("odjeljenja");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var newFrag = new OdjeljenjaFragment();
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                        newFrag.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, newFrag, "odjeljenja");
                        fragmentTransaction.AddToBackStack("odjeljenja");
                        fragmentTransaction.Commit();
                    }
                    break;



                case Resource.Id.navigation_calendar: // Kalendar
                 // The tag "kalendar" is shared with the KalendarFragment that RefreshFragment and
                 // OtvoriFragment create, so a visible calendar of either kind counts as already
                 // open.
                 hasFrag = SupportFragmentManager.FindFragmentByTag("kalendar");
                    if (hasFrag == null || (hasFrag != null && !hasFrag.IsVisible))
                    {
                        var calpage = new Activities.Kalendar.ContentPage.KalendarPage();

                        //In native app you cannot inherit Fragment but you can wrap it in SupportFragment.So create your contentpage normally and call CreateSupportFragment
                        // https://forums.xamarin.com/discussion/55506/navigate-xamarin-forms-contentpage-from-android-native-button
                        var fragment = Xamarin.Forms.Platform.Android.PageExtensions.CreateSupportFragment(calpage, this);
                        var args = new Bundle();

                        args.PutString("uloga", uloga);
                        args.PutString("korisnik", JsonConvert.SerializeObject(korisnik));

                        fragment.Arguments = args;
                        fragmentTransaction.Replace(Resource.Id.content_frame, fragment, "kalendar");
                        fragmentTransaction.AddToBackStack("kalendar");
                        fragmentTransaction.Commit();
                    }
                    break;
                default:
                    return false;
            }
            return true;
        }

        //https://developer.xamarin.com/guides/android/user_interface/navigation_drawer/part_3_navigationview/#implementing_your_listener
        public void SetupDrawerContent(NavigationView navigationView)
        {
            // Runs for every drawer selection, next to NavigationView_NavigationItemSelected, and
            // closes the drawer after marking the item.
            navigationView.NavigationItemSelected += (object sender, NavigationView.NavigationItemSelectedEventArgs e) =>
            {
                e.MenuItem.SetChecked(true);
                drawerLayout.CloseDrawers();
            };
        }

        /// <summary>
        /// Used to fill the drawer menu, not the toolbar options menu. The menu is inflated only
        /// while navigationMenuKreiran is false, and the flag is set afterwards on every call.
        /// Teachers see their group, with one submenu entry per taught class ("RazredOdjeljenje
        /// Predmet") and one per homeroom class. When razredi is still null, as on the first call
        /// before VratiOdjeljenja returns, both parents are hidden; once the classes arrive, the
        /// menu is cleared and built again. Returning true makes the menu shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (!navigationMenuKreiran)
            {
                navigationView.InflateMenu(Resource.Menu.navigation_drawer_main);

                IMenu navigationMenu = navigationView.Menu;

                if (trenutnaUloga == "Nastavnik")
                {
                    navigationMenu.SetGroupVisible(Resource.Id.nav_nastavnik_group, true);

                    // A parent entry with no classes is hidden rather than left with an empty
                    // submenu.
                    if (razredi != null && razredi.RazrediNastavnika.Count > 0)
                    {
                        var odjelj_menuItem = navigationMenu.FindItem(Resource.Id.nav_item_odjeljenja);
                        var odjelj_subMenu = odjelj_menuItem.SubMenu;

                        foreach (var odjeljenje in razredi.RazrediNastavnika)
                        {
                            odjelj_subMenu.Add(odjeljenje.RazredOdjeljenje + " " + odjeljenje.Predmet);
                        }
                    }
                    else
                    {
                        navigationMenu.FindItem(Resource.Id.nav_item_odjeljenja).SetVisible(false);
                    }


                    if (razredi != null && razredi.RazrediRazrednika.Count > 0)
                    {
                        var razr_menuItem = navigationMenu.FindItem(Resource.Id.nav_item_razrednik);
                        var razr_subMenu = razr_menuItem.SubMenu;

                        foreach (var odjeljenje in razredi.RazrediRazrednika)
                        {
                            razr_subMenu.Add(odjeljenje.RazredOdjeljenje);
                        }
                    }
                    else
                    {
                        navigationMenu.FindItem(Resource.Id.nav_item_razrednik).SetVisible(false);
                    }
                }
                else
                {
                    // Parents and students never see the teacher group.
                    navigationMenu.SetGroupVisible(Resource.Id.nav_nastavnik_group, false);
                }
            }
            navigationMenuKreiran = true;

            return true;
        }

        /// <summary>
        /// Each time the activity comes back from being stopped it is recreated from the same
        /// intent, so the lists, the badge and the fragment are loaded again. The recreation runs
        /// OnDestroy, which starts the background service, and the new OnCreate stops it again.
        /// </summary>
        protected override void OnRestart()
        {
            Recreate();

            base.OnRestart();
        }
        /// <summary>
        /// A fragment in content_frame that implements IBackButtonListener handles back itself; any
        /// other fragment gets the default behaviour.
        /// </summary>
        public override void OnBackPressed()
        {
            var f = SupportFragmentManager.FindFragmentById(Resource.Id.content_frame);
            var backButtonListener = f as IBackButtonListener;


            if (backButtonListener != null)
            {
                backButtonListener.OnBackPressed();
            }
            else
            {
                base.OnBackPressed();
            }
        }
        /// <summary>
        /// Lets a fragment that took over back handling still fall back to the default, which skips
        /// the override above.
        /// </summary>
        public void BaseOnBackPressed()
        {
            base.OnBackPressed();
        }
        /// <summary>
        /// The home button does two jobs: in back-toolbar mode it acts as back, otherwise it opens
        /// the drawer from the start edge.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            if (id == Android.Resource.Id.Home)
            {
                if (prijasnjiBack)
                    OnBackPressed();
                else
                    drawerLayout.OpenDrawer(GravityCompat.Start);

                return true;
            }
            else
                return false;
        }

        #endregion
        protected override void OnDestroy()
        {
            // StopAsync is not awaited, so the activity finishes while the shared connection
            // closes; the background service started next takes over listening.
            ClientRequest.signalRConnection.connection.StopAsync(default(System.Threading.CancellationToken));    // to stop it gracefully
            StartBackgroundDataRefreshService();
            base.OnDestroy();
        }
        #endregion
        /// <summary>
        /// The request body for KreirajAudience; Newtonsoft writes the lowercase property names as
        /// they stand, giving the keys definition, description and custom_properties.
        /// </summary>
        private class Audience
        {
            public string definition { get; set; }

            public string description { get; set; }

            public CustomProp custom_properties { get; set; }
        }
        /// <summary>
        /// Serialized as the nested custom_properties object, holding a single username key.
        /// </summary>
        private class CustomProp
        {
            public string username { get; set; }
        }
    }
}
