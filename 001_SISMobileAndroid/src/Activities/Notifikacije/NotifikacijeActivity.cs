/*
 * Shows the signed-in user's notifications as rows built in code and marks unread ones as opened
 * on the server. OnCreate reads the user JSON, the role and an optional notification id from the
 * intent. It marks that one notification seen and cancels its status-bar notification. It then
 * calls VratiNotifikacije, which fetches up to 100 items, hands each to DodajNotifikaciju and
 * sends a PUT for every unopened one. ConnectToSignalR appends live messages through the same
 * DodajNotifikaciju path. Swipe-to-refresh and restarting both call Recreate, so every refresh is
 * a full rebuild and refetch.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Support.V7.App;

using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Content.PM;
using Android.Support.V4.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using System;
using System.Threading.Tasks;
using Android.Content;
using System.Collections.Generic;

using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request;
using SISMobileAndroid.Models.Response.Notifikacije;
using SISMobileAndroid.Models.Response.Prijava;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Xamarin.Essentials;

using SISMobileAndroid.SignalR;
using SISMobileAndroid.Models.Request.SignalR;

namespace SISMobileAndroid.Activities.Notifikacije
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once the user leaves it, which is why
    /// OnBackPressed starts MainActivity itself.
    /// </summary>
    [Activity(Label = "@string/notifikacije", Theme = "@style/SISTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class NotifikacijeActivity : AppCompatActivity
    {
        private DrawerLayout drawerLayout;
        private NavigationView navigationView;
        private SwipeRefreshLayout swipeRefreshLayout;
        private LinearLayout notifLayout;
        Android.Support.V7.Widget.Toolbar toolbarNazad;
        /// <summary>
        /// Last list returned by VratiNotifikacije; it stays null if the fetch fails or comes back
        /// empty.
        /// </summary>
        private NotifikacijeListModel notifikacije;

        private string korisnikJson;
        /// <summary>
        /// Deserialized from the "korisnik" extra; it is null when that extra is missing or is the
        /// literal "null", and OnBackPressed then passes "null" on again.
        /// </summary>
        private TokenModel korisnik;
        private string uloga;

        public static readonly int ButtonClickNotification = 9999;

        public int notifId;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_notifikacije);

            SetTitle(Resource.String.notifikacije);

            // A missing connection only raises a toast; setup and the requests below still run.
            CheckInternet internetConnection = new CheckInternet();
            bool isInternet = internetConnection.CheckInternetConection();

            if (!isInternet)
            {
                Toast.MakeText(this, GetText(Resource.String.error_message_internet_konekcija), ToastLength.Long).Show();
            }
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            toolbarNazad = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbarNazad);
            toolbarNazad.SetTitleTextColor(System.Drawing.Color.White.ToArgb());
            SetSupportActionBar(toolbarNazad);

            Drawable drawable = ContextCompat.GetDrawable(this, Resource.Drawable.arrow_back_white);
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;

            int iconDp = 60;

            // Converts the dp size to pixels with the screen density: for example, 60 dp at
            // density 3.0 gives 180 px.
            int iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, iconDp, Android.App.Application.Context.Resources.DisplayMetrics);


            // Width is the main display width in pixels. The two checks run in order, so the
            // second overrides the first. Below 1080 the icon stays 60 dp, from 1080 to 1439 it is
            // 80 dp, and at 1440 or more it is 30 dp.
            int width = Convert.ToInt16(DeviceDisplay.MainDisplayInfo.Width);

            if (width >= 1080)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Android.App.Application.Context.Resources.DisplayMetrics);
            }
            if (width >= 1440)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Android.App.Application.Context.Resources.DisplayMetrics);
            }

            // Rescales the back-arrow bitmap to an iconPx square for the toolbar navigation icon;
            // the cast above requires that drawable to be a bitmap.
            Drawable icon = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, iconPx, iconPx, true));
            toolbarNazad.NavigationIcon = icon;

            // Locked closed, the drawer cannot be swiped open on this screen.
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);

            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            navigationView.BringToFront();

            swipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipe_container);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorWhite, Resource.Color.colorBoja1, Resource.Color.colorWhiteSmokePrimary, Resource.Color.colorPrimary);

            swipeRefreshLayout.Refresh += delegate
            {
                Recreate();
            };

            korisnikJson = Intent.GetStringExtra("korisnik");

            // The string "null" is checked as well because JsonConvert.SerializeObject(null), as
            // called in OnBackPressed, produces it.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, Resource.String.errorUcenikRoditelj, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            uloga = Intent.GetStringExtra("uloga");

            if (uloga == null)
            {
                Toast.MakeText(this, Resource.String.errorUcenikRoditelj, ToastLength.Short).Show();
            }

            string id = Intent.Extras.GetString("id");
            // When opened with an "id" extra, that id must parse as an integer. PostaviSeen is
            // started without being awaited, so OnCreate carries on while the PUT runs.
            if (id != null)
            {
               
                notifId = Convert.ToInt32(id);
                var response = PostaviSeen(notifId);

                NotificationHandler notificationHandler = new NotificationHandler();
                notificationHandler.Cancel(notifId);
            }

            // This call is not awaited, so the GET runs while OnCreate finishes. Rows are added to
            // notifLayout, so that field has to be assigned before any item reaches
            // DodajNotifikaciju.
            var responseVratiNotifikacije = VratiNotifikacije();

            notifLayout = FindViewById<LinearLayout>(Resource.Id.notifikacijeLayout);
        }

        /// <summary>
        /// Opens a SignalR connection for korisnik.Id, so it needs a deserialized user, and then
        /// registers the "receiveMessage" handler. RunOnUiThread moves the work onto the UI thread
        /// before the NotifikacijeModel fields are copied into a list item and a row is appended.
        /// </summary>
        public async Task ConnectToSignalR()
        {
            SignalRConnection signalRConnection = new SignalRConnection(korisnik.Id);
            await signalRConnection.Connect();

            signalRConnection.connection.On<NotifikacijeModel>("receiveMessage", (message) =>
            {
                this.RunOnUiThread(() =>
                {
                    NotifikacijeListModelItem modelNotif = new NotifikacijeListModelItem
                    {
                        DatumKreiranja = message.DatumKreiranja,
                        DatumIzmjene = message.DatumIzmjene,
                        NotifikacijaId = message.NotifikacijaId,
                        Otvorena = message.Otvorena,
                        Poruka = message.Poruka
                    };

                    DodajNotifikaciju(modelNotif);
                });
            });
        }

        /// <summary>
        /// Sends a PUT to /notifikacije/otvori with a JSON body holding only the notification id,
        /// which marks it opened on the server.
        /// </summary>
        public async Task PostaviSeen(int notifId)
        {
            var clientOtvoriNotif = new ClientRequest("/notifikacije/otvori", Method.PUT);
            var otvoriNotif = new OtvoriNotifikacijuRequestModel
            {
                NotifikacijaId = notifId
            };

            clientOtvoriNotif.AddParameter("application/json", JsonConvert.SerializeObject(otvoriNotif), ParameterType.RequestBody);
            ClientResponse clientPostResponse = await clientOtvoriNotif.ExecuteAsync();
            clientPostResponse.IsPostOk();
        }

        /// <summary>
        /// Asks for at most 100 notifications through the count query parameter. Only a successful
        /// non-empty response is handled; otherwise no rows are added. Rows are appended in server
        /// order. Then, if the server reports any unopened items, each item with Otvorena false
        /// gets its own awaited PUT, one after another: three unopened items mean three sequential
        /// requests.
        /// </summary>
        public async Task VratiNotifikacije()
        {
            var clientVratiNotif = new ClientRequest("/notifikacije/", Method.GET);

            clientVratiNotif.AddParameter("count", 100, ParameterType.QueryString);
            ClientResponse clientVratiResponse = await clientVratiNotif.ExecuteAsync();

            if (clientVratiResponse.IsOkNotEmpty())
            {
                this.notifikacije = JsonConvert.DeserializeObject<NotifikacijeListModel>(clientVratiResponse.Content);


                foreach (var item in this.notifikacije.Items)
                {
                    DodajNotifikaciju(item);
                }

                if (notifikacije.Neotvorenih > 0)
                {
                    foreach (var notifikacija in notifikacije.Items)
                    {
                        if (notifikacija.Otvorena == false)
                        {
                            await PostaviSeen(notifikacija.NotifikacijaId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one horizontal row to notifLayout, with the message on the left filling the free
        /// width and the creation date in a rounded grey badge on the right.
        /// </summary>
        public void DodajNotifikaciju(NotifikacijeListModelItem notifikacija)
        {
            LinearLayout linearLayout = new LinearLayout(this);
            LinearLayout.LayoutParams parametri = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
            int marginDp = 5;

            // Rows get 5 dp side margins and 10 dp vertical padding; screenPadding is reused for
            // each dp-to-pixel conversion below.
            int screenPadding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, marginDp, Resources.DisplayMetrics);
            parametri.SetMargins(screenPadding, 0, screenPadding, 0);

            linearLayout.LayoutParameters = parametri;
            linearLayout.Orientation = Orientation.Horizontal;

            screenPadding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 10, Resources.DisplayMetrics);
            linearLayout.SetPadding(0, screenPadding, 0, screenPadding);

            notifLayout.AddView(linearLayout);

            TextView textView = new TextView(this);
            textView.Text = notifikacija.Poruka;
            textView.TextSize = 18;

            screenPadding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 4, Resources.DisplayMetrics);
            // Weight 1 gives the message all the width left over after the date badge.
            LinearLayout.LayoutParams textViewParametri = new LinearLayout.LayoutParams(
               LinearLayout.LayoutParams.WrapContent,
               LinearLayout.LayoutParams.WrapContent)
            {
                LeftMargin = screenPadding,
                RightMargin = screenPadding,
                Weight = 1
            };

            textView.LayoutParameters = textViewParametri;
            linearLayout.AddView(textView);

            textView = new TextView(this);

            // The date shows day, month and four-digit year, each followed by a dot. Without a
            // date the badge is Invisible rather than Gone, so it still keeps its space.
            if (notifikacija.DatumKreiranja.HasValue)
            {
                textView.Text = notifikacija.DatumKreiranja.GetValueOrDefault().ToString("dd.MM.yyyy.");
            }
            else
            {
                textView.Visibility = ViewStates.Invisible;
            }


            textView.Background = ContextCompat.GetDrawable(this, Resource.Drawable.botun_zaokruzen_siva_tamna);

            screenPadding = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 7, Resources.DisplayMetrics);
            var bottomMargin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);

            // These paddings are raw pixels, not dp.
            textView.SetPadding(9, 9, 9, 9);
            textView.SetTextColor(Android.Graphics.Color.ParseColor("#888E9E"));

            textViewParametri = new LinearLayout.LayoutParams(
                LinearLayout.LayoutParams.WrapContent,
                LinearLayout.LayoutParams.WrapContent)
            {
                BottomMargin = bottomMargin
            };

            textView.LayoutParameters = textViewParametri;
            linearLayout.AddView(textView);
        }

        /// <summary>
        /// Inflates the bottom navigation menu into the navigation view rather than into the passed
        /// menu; returning true lets the options menu be shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            navigationView.InflateMenu(Resource.Menu.bottom_nav_menu);
            return true;
        }

        protected override void OnRestart()
        {
            Recreate();
            base.OnRestart();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the toolbar navigation arrow, handled exactly like the back button.
                case Android.Resource.Id.Home:
                    
                    OnBackPressed();

                    return true;
            }

            return false;
        }

        /// <summary>
        /// Starts MainActivity with the role and the user re-serialized to JSON, the same extras
        /// this activity reads, instead of popping the back stack.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent i = new Intent(this, typeof(Main.MainActivity));
            i.PutExtra("uloga", uloga);
            i.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(i);
        }
    }
}
