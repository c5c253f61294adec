/*
 * Shows one class (odjeljenje) under a toolbar title with three tabs below it. OnCreate reads the
 * role, user and class from the fragment arguments as JSON. OnCreateView then uses the class to
 * set the title, move the bottom navigation to the classes item and build the pager.
 * SetupViewPager gives all three child fragments the same arguments and adds them to Adapter.
 * Adapter's two parallel lists back the pages and the tab titles that TabLayout builds from the
 * pager.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response.Ucenici;
using SISMobileAndroid.Models.Response.Ucenici.Razrednik;
using AlertDialog = Android.Support.V7.App.AlertDialog;
namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik
{
    public class RazrednikFragment : Android.Support.V4.App.Fragment
    {
        string uloga;
        /// <summary>
        /// Both are deserialized from the arguments in OnCreate and stay null when their JSON is
        /// missing or is the literal text null.
        /// </summary>
        TokenModel korisnik;
        RazredNastavnika odjeljenje;
        View view;
        ScrollView scrollView;
        SwipeRefreshLayout swipeRefreshLayout;
        ViewPager viewpager;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments.GetString("uloga");
            //Korisnik
            var poruka = Resource.String.greska;
            var korisnikJson = Arguments.GetString("korisnik");
            // The literal "null" is checked as well as a real null, because
            // JsonConvert.SerializeObject writes a null object as the text null, as SetupViewPager
            // does for a null korisnik.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, poruka, ToastLength.Short).Show();
            }
            else
            {
                // A missing user only shows the error toast; execution goes on to read the class,
                // so the screen can still open without korisnik.
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            //Odjeljenje
            var odjeljenjeJson = Arguments.GetString("odjeljenje");
            if (odjeljenjeJson == "null" || odjeljenjeJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, poruka, ToastLength.Short).Show();
                // Returning here leaves odjeljenje null, so OnCreateView shows the empty layout.
                return;
            }
            odjeljenje = JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeJson);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.fragment_razrednik, container, false);
            if (odjeljenje == null)
            {
                return view;
            }
            // The toolbar title is RazredOdjeljenje and Predmet joined by one space.
            var stringOdjeljenje = odjeljenje.RazredOdjeljenje + " " + odjeljenje.Predmet;
            ((MainActivity)Activity).SetToolbarBack(false, stringOdjeljenje);
            // Setting SelectedItemId runs the bottom navigation's selection handling for the
            // classes item, and PopBackStack then removes the top back-stack entry; neither
            // happens when the classes item is already selected.
            if(((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_classes)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_classes;
                FragmentManager.PopBackStack();
            }
            //ViewPager
            viewpager = view.FindViewById<ViewPager>(Resource.Id.viewpager);
            // SetupViewPager runs first, so the pager already has its adapter when TabLayout
            // builds one tab per page from it.
            SetupViewPager(viewpager);
            var tabLayout = view.FindViewById<TabLayout>(Resource.Id.tabs);
            tabLayout.SetupWithViewPager(viewpager);
            return view;
        }
        private void SetupViewPager(ViewPager viewPager)
        {
            // ChildFragmentManager is used because the three pages are fragments nested inside
            // this fragment.
            var adapter = new Adapter(ChildFragmentManager);
            // One Bundle instance is shared by all three pages, and each page reads the same three
            // keys in its own OnCreate.
            var bundle = new Bundle();
            bundle.PutString("uloga", uloga);
            bundle.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            bundle.PutString("odjeljenje", JsonConvert.SerializeObject(odjeljenje));
            UceniciFragment ucenici = new UceniciFragment();
            ucenici.Arguments = bundle;
            IzostanciRazrednikFragment izostanciFragment = new IzostanciRazrednikFragment();
            izostanciFragment.Arguments = bundle;
            RoditeljskiSastanciFragment roditeljskiSastanci = new RoditeljskiSastanciFragment();
            roditeljskiSastanci.Arguments = bundle;
            // Page order follows call order: position 0 is ucenici, 1 is izostanciFragment, 2 is
            // roditeljskiSastanci.
            adapter.AddFragment(ucenici, "Učenici");
            adapter.AddFragment(izostanciFragment, "Izostanci");
            adapter.AddFragment(roditeljskiSastanci, "Roditeljski sastanci");
            
            viewPager.Adapter = adapter;
            // The field viewpager is the same object as the viewPager parameter, because
            // OnCreateView passes the field in.
            viewpager.Adapter.NotifyDataSetChanged();
        }
    }
    /// <summary>
    /// AddFragment grows both lists together, so index i in fragments always matches index i in
    /// fragmentTitles, and Count reports how many pages were added.
    /// </summary>
    class Adapter : FragmentPagerAdapter
    {
        List<Android.Support.V4.App.Fragment> fragments = new List<Android.Support.V4.App.Fragment>();
        List<string> fragmentTitles = new List<string>();

        public Adapter(Android.Support.V4.App.FragmentManager fm) : base(fm) { }
        public void AddFragment(Android.Support.V4.App.Fragment fragment, string title)
        {
            fragments.Add(fragment);
            fragmentTitles.Add(title);
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // A position outside 0 to Count-1 throws ArgumentOutOfRangeException from the list.
            return fragments[position];
        }

        public override int Count
        {
            get
            {
                return fragments.Count;
            }
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            // The title is wrapped in a Java string because the pager API takes an ICharSequence
            // rather than a C# string.
            return new Java.Lang.String(fragmentTitles[position]);
        }
    }
}
