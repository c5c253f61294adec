/*
 * Shows the calendar screen inside the host MainActivity. OnCreate reads the role and a JSON user
 * token from the fragment arguments. OnCreateView inflates the layout, embeds a Xamarin.Forms
 * KalendarPage as a child fragment, and updates the host's title, toolbar and bottom navigation.
 * Pull-to-refresh rebuilds the whole view by detaching and reattaching the fragment, which runs
 * OnCreateView again.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using Android.Support.V4.App;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Auth;
using Android.Support.V4.Widget;
using Xamarin.Plugin.Calendar.Models;
using static Android.Views.ViewGroup;
using SISMobileAndroid.Activities.Main;

namespace SISMobileAndroid.Activities.Kalendar.Fragments
{
    public class KalendarFragment : Fragment
    {
        string uloga;
        TokenModel korisnik;

        View view;

        ScrollView scrollView;
        SwipeRefreshLayout swipeRefreshLayout;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            uloga = Arguments.GetString("uloga");

            int neuspjesnaPrijavaStringResource = Resource.String.neuspjesna_prijava;
            string korisnikRaw = Arguments.GetString("korisnik");

            // Json.NET serializes a null object to the text "null", so both that text and a
            // missing argument mean there is no user, and korisnik then stays null.
            if (korisnikRaw == "null" || korisnikRaw == null)
            {
                Toast.MakeText(Android.App.Application.Context, neuspjesnaPrijavaStringResource, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikRaw);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            view = inflater.Inflate(Resource.Layout.fragment_kalendar, container, false);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout1);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.android_blue, Resource.Color.android_green, Resource.Color.android_orange_light, Resource.Color.android_red_light);
            swipeRefreshLayout.Refresh += delegate
            {
                FragmentTransaction ftr = FragmentManager.BeginTransaction();
                // Detaching and attaching in one transaction recreates this fragment's view, so
                // OnCreateView runs again and embeds a fresh calendar page. The refresh spinner is
                // stopped at once rather than after that.
                ftr.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };

            scrollView = view.FindViewById<ScrollView>(Resource.Id.calendarHolder);
            scrollView.Focusable = false;
            scrollView.SmoothScrollTo(0, 0);
            var kalendarPage = Xamarin.Forms.Platform.Android.PageExtensions.CreateSupportFragment(new ContentPage.KalendarPage(), Activity);
            // The child manager ties the calendar page to this fragment, and Replace swaps out the
            // page from an earlier pass instead of stacking another.
            ChildFragmentManager.BeginTransaction().Replace(Resource.Id.calendarHolder, kalendarPage).Commit();

            (Activity as MainActivity).SetTitle(Resource.String.menu_kalendar);
            string title = GetText(Resource.String.menu_kalendar);
            (Activity as MainActivity).SetToolbarBack(false, title);

            // Assumes the host is MainActivity. When the bottom navigation is not on the calendar
            // item, it is switched there and one back stack entry is popped.
            if ((Activity as MainActivity).navigation.SelectedItemId != Resource.Id.navigation_calendar)
            {
                (Activity as MainActivity).navigation.SelectedItemId = Resource.Id.navigation_calendar;
                FragmentManager.PopBackStack();
            }

            return view;
        }
    }
}
