/*
 * Shows the installed app's version name with a "-Beta" suffix. OnCreate sets up the toolbar and
 * its resized back icon, reads the user JSON and role from the intent extras, and then reads the
 * version from the package manager. Going back, by either the button or the toolbar home item,
 * starts PostavkeActivity and passes the same user and role along.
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
    [Activity(Label = "@string/verzija", Theme = "@style/SISTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class VerzijaActivity : AppCompatActivity
    {
        private string korisnikJson;
        private TokenModel korisnik;
        private string uloga;

        private TextView verzijaAplikacije;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_verzija);
            SetTitle(Resource.String.verzija);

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
            // The cast requires ic_action_nazad to be a BitmapDrawable; any other drawable type
            // throws InvalidCastException.
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;
            int iconDp = 60;
            int iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, iconDp, Application.Context.Resources.DisplayMetrics);

            int deviceWidth = Convert.ToInt16(DeviceDisplay.MainDisplayInfo.Width);

            // The later check overrides the earlier one: under 1080 px the icon is 60 dp, 1080 to
            // 1439 px gets 80 dp, and 1440 px and up gets 30 dp.
            if (deviceWidth >= 1080)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Application.Context.Resources.DisplayMetrics);
            }
            if (deviceWidth >= 1440)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Application.Context.Resources.DisplayMetrics);
            }

            var final = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, iconPx, iconPx, true));
            toolbar.NavigationIcon = final;

            int porukaNoviKorisnik = Resource.String.onemoguceno_prijavljivanje_za_nove_korisnike;
            //rješavanje korisnika
            korisnikJson = Intent.GetStringExtra("korisnik");
            // The string "null" is what OnBackPressed produces for a null korisnik, so it is
            // treated as no user.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            uloga = Intent.GetStringExtra("uloga");
            if (uloga == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }


            Context context = ApplicationContext;
            PackageManager manager = context.PackageManager;

            // Flags 0 asks for no extra package data; the version name comes from the app's own
            // manifest.
            Android.Content.PM.PackageInfo info = manager.GetPackageInfo(context.PackageName, 0);

            verzijaAplikacije = FindViewById<TextView>(Resource.Id.verzija_text);
            // A version name V is shown as "Verzija: V-Beta". If the manifest sets no version
            // name, VersionName is null and the ToString call throws.
            verzijaAplikacije.Text = "Verzija: " + info.VersionName.ToString() + "-Beta";
        }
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
            // Returns to PostavkeActivity with the stored extras; base.OnBackPressed is not
            // called.
            Intent i = new Intent(this, typeof(PostavkeActivity));
            i.PutExtra("uloga", uloga);
            i.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(i);
        }

        protected override void OnRestart()
        {
            // Recreate reruns OnCreate, so the extras and the version are read again.
            Recreate();
            base.OnRestart();
        }
    }
}
