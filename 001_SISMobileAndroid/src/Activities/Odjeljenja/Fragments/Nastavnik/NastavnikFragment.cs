/*
 * Builds a teacher's tabbed screen for one class and subject. OnCreate reads the role, user and
 * class from the fragment arguments, deserializing the last two from JSON. OnCreateView then puts
 * three child fragments into a pager: lessons, attendance and grades. All three receive the same
 * argument bundle. When the lessons tab raises OnCasRealizovan, the attendance tab takes that
 * lesson's date and the pager switches to it.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using RString = SISMobileAndroid.Resource.String;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik
{
    public class NastavnikFragment : Android.Support.V4.App.Fragment
    {
        private string uloga;
        private TokenModel korisnik;
        private RazredNastavnika odjeljenje;
        private View view;

        #region Interface objekti

        private ScrollView scrollView;
        private Android.Support.V4.Widget.SwipeRefreshLayout swipeRefreshLayout;
        private Android.Support.V4.View.ViewPager viewpager;

        #endregion Interface objekti

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Arguments is read without a null check, so the fragment must be created with an
            // argument bundle.
            uloga = Arguments.GetString("uloga");

            //Puni objekat sa podacima korisnika

            int messageId = RString.GreskaUcitavanjaPodataka;
            var korisnikJson = Arguments.GetString("korisnik");

            // Serializing a null object with JsonConvert gives the literal text "null", so that
            // text is treated the same as a missing value.
            if (korisnikJson != "null" && korisnikJson != null)
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            else
            {
                // A missing user only shows a toast; creation goes on with korisnik null, and that
                // null is serialized again as "null" into the child bundle.
                Toast.MakeText(Android.App.Application.Context, messageId, ToastLength.Short).Show();
            }

            var odjeljenjeJson = Arguments.GetString("odjeljenje");

            if (odjeljenjeJson != "null" && odjeljenjeJson != null)
            {
                odjeljenje = JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeJson);
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, messageId, ToastLength.Short).Show();
                // Without odjeljenje, OnCreateView shows the empty layout.
                return;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The layout is inflated before the class check so that an empty layout can still be
            // returned when the class is missing.
            view = inflater.Inflate(Resource.Layout.NastavnikFrgment, container, false);
            if (odjeljenje == null)
            {
                return view;
            }

            // The toolbar title is the class label and the subject name joined by a single space.
            string toolbarTitle = odjeljenje.RazredOdjeljenje + " " + odjeljenje.Predmet;
            ((MainActivity)Activity).SetToolbarBack(false, toolbarTitle);

            // If the bottom navigation is on another item, the classes item is selected and the
            // top back-stack entry is popped.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_classes)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_classes;
                FragmentManager.PopBackStack();
            }


            viewpager = view.FindViewById<Android.Support.V4.View.ViewPager>(Resource.Id.viewpager);
            SetupViewPager(viewpager);

            var tabLayout = view.FindViewById<Android.Support.Design.Widget.TabLayout>(Resource.Id.tab_layout);
            tabLayout.SetupWithViewPager(viewpager);
            return view;
        }

        private void SetupViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            // ChildFragmentManager is used so the tab fragments belong to this fragment rather
            // than to the activity.
            var adapter = new Adapter(ChildFragmentManager);

            // One Bundle instance is shared by all three tabs; the attendance tab deserializes its
            // own copies of the user and class from it.
            var bundle = new Bundle();
            bundle.PutString("uloga", uloga);
            bundle.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            bundle.PutString("odjeljenje", JsonConvert.SerializeObject(odjeljenje));

            var casoviFragment = new CasoviFragment() { Arguments = bundle };
            var prisustvoFragment = new PrisustvoNastavnikFragment() { Arguments = bundle };
            var ocjeneFragment = new OcjeneNastavnikFragment() { Arguments = bundle };

            // The order of AddFragment sets the tab positions: 0 lessons, 1 attendance, 2 grades.
            // SetCurrentItem(1) below depends on this order.
            adapter.AddFragment(casoviFragment, "Časovi");
            adapter.AddFragment(prisustvoFragment, "Prisustvo");
            adapter.AddFragment(ocjeneFragment, "Ocjene");
            viewPager.Adapter = adapter;

            viewpager.Adapter.NotifyDataSetChanged();
            casoviFragment.OnCasRealizovan += (sender, e) =>
            {
                // Convert.ToDateTime parses the shown date text with the current culture. Setting
                // Datum rewrites the attendance date field and starts a reload, so the attendance
                // fragment's view must already exist.
                prisustvoFragment.Datum = Convert.ToDateTime(casoviFragment.datumCasa.Text);
                viewpager.SetCurrentItem(1, true);
            };
        }
    }


    /// <summary>
    /// Keeps two parallel lists in which index i of fragments matches index i of fragmentTitles;
    /// AddFragment adds to both so they stay aligned.
    /// </summary>
    class Adapter : FragmentPagerAdapter
    {
        List<Android.Support.V4.App.Fragment> fragments = new List<Android.Support.V4.App.Fragment>();
        List<string> fragmentTitles = new List<string>();
        public Adapter(Android.Support.V4.App.FragmentManager fm) : base(fm)
        {
        }

        public void AddFragment(Android.Support.V4.App.Fragment fragment, string title)
        {
            fragments.Add(fragment);
            fragmentTitles.Add(title);
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            // A position outside the added fragments throws ArgumentOutOfRangeException from the
            // list indexer.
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
            return new Java.Lang.String(fragmentTitles[position]);
        }
    }
}
