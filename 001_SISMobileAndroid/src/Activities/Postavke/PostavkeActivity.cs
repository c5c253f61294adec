/*
 * Shows the settings menu as a four-entry list built from string resources. OnCreate sets up the
 * toolbar and reads the user and role from intent extras in the same way as the language screen. A
 * tap matches the entry text against those resources and starts the corresponding activity,
 * forwarding the role and the serialized user. Back opens MainActivity with the same extras.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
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
using Newtonsoft.Json.Linq;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Xamarin.Essentials;

namespace SISMobileAndroid.Activities.Postavke
{
    [Activity(Label = "@string/postavke", Theme = "@style/SISTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class PostavkeActivity : AppCompatActivity
    {
        string korisnikJson;
        /// <summary>
        /// Null when the "korisnik" extra is missing or "null"; it is still serialized and
        /// forwarded, arriving downstream as the string "null".
        /// </summary>
        TokenModel korisnik;
        string uloga;
        ListView lista;
        List<string> listaPostavki;
        Context myContext;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            myContext = this;
            SetContentView(Resource.Layout.postavke);
            SetTitle(Resource.String.postavke);
            CheckInternet checkInternet = new CheckInternet();
            bool isConnected = checkInternet.CheckInternetConection();
            if (!isConnected)
            {
                Toast.MakeText(this, "Uključen je izvanmrežni način rada", ToastLength.Long).Show();
            }
            Android.Support.V7.Widget.Toolbar toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.my_toolbar);
            toolbar.SetTitleTextColor(System.Drawing.Color.White.ToArgb());
            //Toolbar će biti toolbar i preuzet ćemo ga sa layout-a
            SetSupportActionBar(toolbar);

            //Mogućnost odabira itema u Toolbar-u (ikonice)
            SupportActionBar.SetDefaultDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            Drawable d = ContextCompat.GetDrawable(this, Resource.Drawable.backmenuwhite);
            Bitmap bitmap = ((BitmapDrawable)d).Bitmap;


            // Same sizing as the language screen: 60 px below 1080 px of width, 80 px from 1080,
            // and 30 px from 1440, since the later check overwrites the earlier one.
            int originalDimension = 60; // your dimensioin
            int dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, originalDimension, Application.Context.Resources.DisplayMetrics);
            int currentScreenWidthInPx = Convert.ToInt16(DeviceDisplay.MainDisplayInfo.Width);


            if (currentScreenWidthInPx >= 1080)
            { dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, 80, Application.Context.Resources.DisplayMetrics); };
            if (currentScreenWidthInPx >= 1440)
            { dimension = (int)TypedValue.ApplyDimension(ComplexUnitType.Px, 30, Application.Context.Resources.DisplayMetrics); };

            Drawable result = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, dimension, dimension, true));
            toolbar.NavigationIcon = result;


            var porukaGreske = GetString(Resource.String.nemaPristupaGreska);
            

            korisnikJson = Intent.GetStringExtra("korisnik");
            // A missing user only shows a toast; the menu is still built and remains usable.
            if (korisnikJson == "null" || korisnikJson is null)
            {
                Toast.MakeText(this, porukaGreske, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            uloga = Intent.GetStringExtra("uloga");
            if (uloga == null)
            {
                Toast.MakeText(this, porukaGreske, ToastLength.Short).Show();
            }

            // The order sets the list positions, and Lista_ItemClick identifies entries by this
            // text, so the four strings must stay distinct from each other.
            listaPostavki = new List<string>
            {
                GetString(Resource.String.jezici),
                GetString(Resource.String.odjavaSaSistema),
                GetString(Resource.String.usloviKoristenja),
                GetString(Resource.String.verzija)
            };
            var adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, listaPostavki);


            lista = FindViewById<ListView>(Resource.Id.listaPostavki);
            lista.Adapter = adapter;
            lista.ItemClick += Lista_ItemClick;


        }
        public string VratiString(int id)
        {
            return GetString(id);
        }
        private void Lista_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The adapter was built from this same list, so the clicked position indexes it
            // directly.
            var currentString = listaPostavki[e.Position];

            Intent intentLista = null;

            // Entries are matched against the current resource text, so the list and this check
            // must be resolved under the same locale; OnRestart's Recreate rebuilds the list after
            // a language change.
            if (currentString == GetString(Resource.String.jezici))
            {
                intentLista = new Intent(this, typeof(JeziciActivity));
                intentLista.PutExtra("uloga", uloga);
                intentLista.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            }
            else if (currentString == GetString(Resource.String.odjavaSaSistema))
            {
                intentLista = new Intent(this, typeof(PostavkeActivity));
                intentLista.PutExtra("uloga", uloga);
                intentLista.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            }
            else if (currentString == GetString(Resource.String.usloviKoristenja))
            {
                // The terms and version screens receive the same pair of extras as the language
                // screen.
                intentLista = new Intent(this, typeof(UsloviKoristenjaActivity));
                intentLista.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                intentLista.PutExtra("uloga", uloga);
            }
            else if (currentString == GetString(Resource.String.verzija))
            {
                intentLista = new Intent(this, typeof(VerzijaActivity));
                intentLista.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
                intentLista.PutExtra("uloga", uloga);
            }

            intentLista.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(intentLista);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {

            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    return true;
            }
            return false;
        }

        public override void OnBackPressed()
        {
            // The base method is not called; the main screen is started again with the role and
            // user, and this NoHistory activity drops out of the stack.
            var intent = new Intent(this, typeof(MainActivity));
            intent.PutExtra("uloga", uloga);
            intent.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(intent);
        }

        protected override void OnRestart()
        {
            // Rebuilding on return reruns OnCreate, so the entries are read again in whatever
            // locale the language screen set.
            this.Recreate();
            base.OnRestart();
        }
    }
}
