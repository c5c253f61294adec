/*
 * Shows a help screen whose questions are fetched from the server and grouped in an expandable
 * list. OnCreate sets up the toolbar and its resized back icon, reads the user JSON and role from
 * the intent extras, then starts VratiPomoc without awaiting it. When the GET to faq/ succeeds,
 * SetData fills pitanjaPoGrupi from faqModel and the resulting adapter is attached to
 * expandableListView. Going back, by the hardware button or the toolbar home item, starts
 * MainActivity and passes the same user and role along as extras.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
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
using SISMobileAndroid.Adapters;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using Xamarin.Essentials;
using Toolbar = Android.Support.V7.Widget.Toolbar;

namespace SISMobileAndroid.Activities.Postavke
{
    [Activity(Label = "@string/pomoc", Theme = "@style/SISTheme", ScreenOrientation = ScreenOrientation.Portrait, NoHistory = true)]
    public class PomocActivity : AppCompatActivity
    {
        private string korisnikJson;
        /// <summary>
        /// Stays null when the "korisnik" extra is missing or is the literal "null"; OnBackPressed
        /// serializes it back as is.
        /// </summary>
        private TokenModel korisnik;
        private string uloga;

        private ExpandableListAdapter mAdapter;
        private ExpandableListView expandableListView;
        private ScrollView scrollView;
        private FaqModel faqModel;
        List<string> group = new List<string>();
        /// <summary>
        /// Maps each group's Naziv to its questions so the adapter can fill the child rows.
        /// Recreate builds a new activity instance, so this starts empty each time OnCreate runs.
        /// </summary>
        Dictionary<string, List<FAQPitanje>> pitanjaPoGrupi = new Dictionary<string, List<FAQPitanje>>();


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.layout_faq);
            SetTitle(Resource.String.pomoc);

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
            // The cast requires ic_action_nazad to resolve to a BitmapDrawable; any other drawable
            // type makes it throw InvalidCastException.
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;
            int iconDp = 60;
            int iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, iconDp, Application.Context.Resources.DisplayMetrics);

            // DeviceDisplay reports the width in physical pixels; Convert.ToInt16 rounds it to a
            // whole number.
            int deviceWidth = Convert.ToInt16(DeviceDisplay.MainDisplayInfo.Width);

            // Both checks run in order and the later one wins: under 1080 px the icon stays 60 dp,
            // 1080 to 1439 px gets 80 dp, and 1440 px or wider first gets 80 dp and then 30 dp.
            // ApplyDimension scales dp by the screen density, so 80 dp at density 3 becomes 240
            // px.
            if (deviceWidth >= 1080)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 80, Application.Context.Resources.DisplayMetrics);
            }
            if (deviceWidth >= 1440)
            {
                iconPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 30, Application.Context.Resources.DisplayMetrics);
            }

            // Width and height are both set to iconPx, so the icon is always made square whatever
            // its original shape.
            var final = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, iconPx, iconPx, true));
            toolbar.NavigationIcon = final;
            int porukaNoviKorisnik = Resource.String.onemoguceno_prijavljivanje_za_nove_korisnike;
            //rješavanje korisnika
            korisnikJson = Intent.GetStringExtra("korisnik");
            // JsonConvert.SerializeObject writes the string "null" for a null korisnik in
            // OnBackPressed, so that string is treated the same as a missing extra.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            uloga = Intent.GetStringExtra("uloga");
            // If both extras are missing, the same message is toasted twice.
            if (uloga == null)
            {
                Toast.MakeText(this, porukaNoviKorisnik, ToastLength.Short).Show();
            }

            expandableListView = FindViewById<ExpandableListView>(Resource.Id.expandableListView);

            // The task is not awaited, so OnCreate finishes at once and the list stays empty until
            // the response arrives.
            Task task = VratiPomoc();

            expandableListView.GroupClick += new EventHandler<ExpandableListView.GroupClickEventArgs>(ExpandableListView_GroupClick);
        }

        /// <summary>
        /// Toggles the tapped group by hand, based on whether it is currently expanded.
        /// </summary>
        private void ExpandableListView_GroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
        {
            if (expandableListView.IsGroupExpanded(e.GroupPosition))
            {
                //If group is already expanded then collapse it
                expandableListView.CollapseGroup(e.GroupPosition);
            }
            else
            {
                //If group is not expanded then expand it
                expandableListView.ExpandGroup(e.GroupPosition);
            }
        }

        /// <summary>
        /// Each FAQ item's Naziv becomes a key; Dictionary.Add throws ArgumentException on a
        /// duplicate Naziv, or when the same items are added twice to the shared pitanjaPoGrupi.
        /// </summary>
        private void SetData(out ExpandableListAdapter mAdapter)
        {
            foreach (var item in faqModel.Items)
            {
                pitanjaPoGrupi.Add(item.Naziv, item.Pitanja);
            }

            // faqModel.Items supplies the group rows and pitanjaPoGrupi the children of each
            // group.
            mAdapter = new ExpandableListAdapter(this, faqModel.Items, pitanjaPoGrupi);
        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Routes the toolbar's home item through OnBackPressed, so both exits pass the
                // same extras.
                case Android.Resource.Id.Home:
                    // app icon in action bar clicked; go home
                    OnBackPressed();
                    return true;
                default:
                    // Any other item is reported as not handled.
                    return false;
            }
        }
        public override void OnBackPressed()
        {
            // base.OnBackPressed is not called; the screen is left by starting MainActivity, and
            // NoHistory keeps this activity off the back stack.
            Intent i = new Intent(this, typeof(Main.MainActivity));
            i.PutExtra("uloga", uloga);
            i.PutExtra("korisnik", JsonConvert.SerializeObject(korisnik));
            StartActivity(i);
        }

        protected override void OnRestart()
        {
            // Recreate rebuilds the activity, so OnCreate runs again, rereads the extras and
            // fetches the help list anew.
            Recreate();
            base.OnRestart();
        }

        public async Task VratiPomoc()
        {
            ClientRequest request = new ClientRequest($"faq/", RestSharp.Method.GET);
            ClientResponse response;
            response = await request.ExecuteAsync();

            // For any other response nothing is set, and the list stays empty without a message.
            if (response.IsOkNotEmpty())
            {
                // This must come before SetData, which reads faqModel.Items.
                faqModel = JsonConvert.DeserializeObject<FaqModel>(response.Content);
                SetData(out mAdapter);
                expandableListView.SetAdapter(mAdapter);
            }
        }
    }
}
