/*
 * Shows the classes for the current school as two lists, RazrediNastavnika and RazrediRazrednika,
 * and the user switches between them with two toggle buttons. OnCreate reads the role string and
 * the serialized user token from the fragment arguments. OnCreateView wires the views and starts
 * VratiOdjeljenja, which fetches both lists and shows the first non-empty one. PrikaziOdjeljenja
 * records which list is on screen and whether it is the razrednik list, so a row tap opens
 * RazrednikFragment or NastavnikFragment with that row serialized into its arguments.
 * Pull-to-refresh rebuilds the view, which repeats the request.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik;
using SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik;
using SISMobileAndroid.Adapters.Odjeljenja;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments
{
    public class OdjeljenjaFragment : Fragment
    {
        // data
        string uloga;
        /// <summary>
        /// Deserialized in OnCreate and stays null when the argument is missing; it is serialized
        /// again for every detail fragment opened from this list.
        /// </summary>
        TokenModel korisnik;
        /// <summary>
        /// Holds both lists from the last successful response; the toggle handlers read from it, so
        /// it is only populated once VratiOdjeljenja has finished.
        /// </summary>
        RazrediNastavnikaRazrednika odjeljenja;

        /// <summary>
        /// Set together with prikazanaOdjeljenja in PrikaziOdjeljenja, so the click handler picks
        /// the detail fragment that matches the list on screen.
        /// </summary>
        bool razrednik;
        /// <summary>
        /// Row positions from ItemClick index into this list, so it must always be the same list
        /// the adapter was built from.
        /// </summary>
        List<RazredNastavnika> prikazanaOdjeljenja;

        // layout
        View view;
        ScrollView scrollView;
        SwipeRefreshLayout swipeRefreshLayout;
        ListView odjeljenjaListView;

        LinearLayout odjeljenjaBtnLayout;
        ToggleButton nastavnikToggleButton;
        ToggleButton razrednikToggleButton;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments.GetString("uloga");

            string korisnikData = Arguments.GetString("korisnik");
            int toastPoruka = Resource.String.ToastGreska;
            // The check covers an absent argument and the text "null", which is what
            // JsonConvert.SerializeObject writes for a null object. Returning here leaves korisnik
            // null, but the fragment still goes on to build its view.
            if (korisnikData == "null" || korisnikData == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
                return;
            }
            korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikData);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.odjeljenja_layout, container, false);

            // swipe to refresh
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.color1, Resource.Color.color2, Resource.Color.primarna, Resource.Color.color3);
            // Detaching and reattaching makes the FragmentManager destroy and recreate this
            // fragment's view, so OnCreateView runs again and a new request is sent. The spinner
            // is cleared at once rather than when the data arrives.
            swipeRefreshLayout.Refresh += (sender, e) =>
            {
                var transaction = FragmentManager.BeginTransaction();
                transaction.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };

            scrollView = view.FindViewById<ScrollView>(Resource.Id.scroll_view);
            scrollView.Focusable = false;
            scrollView.SmoothScrollTo(0, 0);

            Activity.SetTitle(Resource.String.Odjeljenja);
            string title = GetText(Resource.String.Odjeljenja);
            ((MainActivity)Activity).SetToolbarBack(false, title);
            // When this screen is reached some other way than the bottom navigation, the classes
            // item is selected so the highlight matches, and the top back-stack entry is popped.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_classes)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_classes;
                FragmentManager.PopBackStack();
            }

            odjeljenjaBtnLayout = view.FindViewById<LinearLayout>(Resource.Id.odjeljenjaBtnLayout);
            // Stays hidden unless the response contains at least one non-empty list.
            odjeljenjaBtnLayout.Visibility = ViewStates.Gone;

            odjeljenjaListView = view.FindViewById<ListView>(Resource.Id.odjeljenjaListView);

            nastavnikToggleButton = view.FindViewById<ToggleButton>(Resource.Id.Nastavnik);
            razrednikToggleButton = view.FindViewById<ToggleButton>(Resource.Id.Razrednik);
            nastavnikToggleButton.Click += NastavnikToggleButton_Click;
            razrednikToggleButton.Click += RazrednikToggleButton_Click;
            odjeljenjaListView.ItemClick += OdjeljenjaListView_ItemClick;

            // The task is stored only to discard it. The request runs off the UI thread, and the
            // list is filled when it completes.
            var task = VratiOdjeljenja();

            return view;
        }

        /// <summary>
        /// Both branches pass the same three arguments: the tapped class, the role and the user.
        /// The container is replaced and the transaction is added to the back stack, so Back
        /// returns to this list.
        /// </summary>
        void OdjeljenjaListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (razrednik)
            {
                RazrednikFragment fragment = new RazrednikFragment();
                Bundle arguments = new Bundle();
                arguments.PutString("odjeljenje", JsonConvert.SerializeObject(prikazanaOdjeljenja[e.Position]));
                arguments.PutString("uloga", uloga);
                arguments.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                fragment.Arguments = arguments;

                FragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container, fragment, "razrednik")
                    .AddToBackStack("razrednik").Commit();
            }
            else
            {
                NastavnikFragment fragment = new NastavnikFragment();
                Bundle arguments = new Bundle();
                arguments.PutString("odjeljenje", JsonConvert.SerializeObject(prikazanaOdjeljenja[e.Position]));
                arguments.PutString("uloga", uloga);
                arguments.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                fragment.Arguments = arguments;

                FragmentManager.BeginTransaction().Replace(Resource.Id.fragment_container, fragment, "nastavnik")
                    .AddToBackStack("nastavnik").Commit();
            }
        }

        private void RazrednikToggleButton_Click(object sender, EventArgs e)
        {
            // A ToggleButton flips its Checked state before Click fires. If the button is now
            // checked, it was off and the razrednik list is shown. If it is now unchecked, the
            // user tapped the active button again; it is re-checked so one button always stays on,
            // and the list is left as it was.
            if (razrednikToggleButton.Checked)
            {
                nastavnikToggleButton.Checked = false;
                razrednikToggleButton.Checked = true;
                PrikaziOdjeljenja(odjeljenja.RazrediRazrednika, true);
            }
            else
            {
                nastavnikToggleButton.Checked = false;
                razrednikToggleButton.Checked = true;
            }
        }

        private void NastavnikToggleButton_Click(object sender, EventArgs e)
        {
            // Mirror of the razrednik handler. A fresh check switches to the RazrediNastavnika
            // list, and a repeat tap only restores the checked state.
            if (nastavnikToggleButton.Checked)
            {
                nastavnikToggleButton.Checked = true;
                razrednikToggleButton.Checked = false;
                PrikaziOdjeljenja(odjeljenja.RazrediNastavnika, false);
            }
            else
            {
                nastavnikToggleButton.Checked = true;
                razrednikToggleButton.Checked = false;
            }
        }

        /// <summary>
        /// With a null list the flag and the field are still updated, but the previous adapter
        /// stays on screen. Otherwise a new adapter is bound, the list height is adjusted through
        /// ListViewHelper, and the view scrolls to the top.
        /// </summary>
        public void PrikaziOdjeljenja(List<RazredNastavnika> odjeljenja, bool jelRazrednik)
        {
            razrednik = jelRazrednik;
            prikazanaOdjeljenja = odjeljenja;
            if (odjeljenja != null)
            {
                var odjeljenjaAdapter = new OdjeljenjaAdapter(odjeljenja);
                odjeljenjaListView.Adapter = odjeljenjaAdapter;
                ListViewHelper.JustifyListViewHeightBasedOnChildren(odjeljenjaListView);
                scrollView.ScrollTo(0, 0);
            }
        }

        /// <summary>
        /// Sends the skolaId of the school stored in SQLite as a query parameter. If the response
        /// is not OK or is empty, nothing is shown and the button row stays hidden.
        /// </summary>
        public async Task VratiOdjeljenja()
        {
            ClientRequest clientRequest = new ClientRequest("razred/razredinastavnikarazrednika", Method.GET);
            SQLiteConfig sQLiteConfig = new SQLiteConfig();
            SifarnikModel skola = sQLiteConfig.GetSkolu();
            clientRequest.AddParameter("skolaId", skola.Id, ParameterType.QueryString);
            var response = await clientRequest.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                odjeljenja = JsonConvert.DeserializeObject<RazrediNastavnikaRazrednika>(response.Content);
                // The RazrediNastavnika list takes priority. For example, counts of 0 and 2 skip
                // the first branch and show the RazrediRazrednika list with razrednik set to true.
                // Counts of 3 and 2 show the RazrediNastavnika list.
                if (odjeljenja.RazrediNastavnika.Count == 0 && odjeljenja.RazrediRazrednika.Count == 0)
                    odjeljenjaBtnLayout.Visibility = ViewStates.Gone;
                else if (odjeljenja.RazrediNastavnika.Count > 0)
                {
                    //omogući razrednik/nastavnik btn
                    odjeljenjaBtnLayout.Visibility = ViewStates.Visible;
                    PrikaziOdjeljenja(odjeljenja.RazrediNastavnika, false);
                }
                else if (odjeljenja.RazrediRazrednika.Count > 0)
                {
                    //omogući razrednik/nastavnik btn
                    odjeljenjaBtnLayout.Visibility = ViewStates.Visible;
                    PrikaziOdjeljenja(odjeljenja.RazrediRazrednika, true);
                }
                // Runs after any successful response, including one where both lists are empty.
                scrollView.FullScroll(FocusSearchDirection.Up);
            }
        }
    }
}
