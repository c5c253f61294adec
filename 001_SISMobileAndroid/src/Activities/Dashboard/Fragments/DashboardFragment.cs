/*
 * Dashboard screen. The role, user and selected student come from Arguments as JSON, and the
 * school comes from local SQLite config. Every section frame starts hidden, then five unawaited
 * requests fill their own lists and reveal their frames only when data arrives. The two-week grid
 * shares listaDana and odabraniDan: OdaberiDan clicks the server-marked day, the grid click
 * handler moves the highlight and shows that day's classes, and the arrow buttons step the
 * selection with wrap-around. Pull-to-refresh detaches and reattaches the fragment, so
 * OnCreateView and all requests run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Adapters.Casovi;
using SISMobileAndroid.Adapters.Danas;
using SISMobileAndroid.Adapters.Nadolazece_aktivnosti;
using SISMobileAndroid.Adapters.Posljednje_aktivnosti;
using SISMobileAndroid.Adapters.SljedeceSedmice;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Ucenici;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Adapters;
using SISMobileAndroid.Models.Response.Obavjestenja;
using SISMobileAndroid.Activities.Obavjestenja.Fragments;
using System.Globalization;

namespace SISMobileAndroid.Activities.Dashboard.Fragments
{
    /// <summary>
    /// Remembers the highlighted grid cell and its index in listaDana, so the next click or arrow
    /// press can undo the highlight and find the neighbouring day.
    /// </summary>
    public class OdabraniDan
    {
        public LinearLayout Layout;
        public int Position;
    }
    public class DashboardFragment : Android.Support.V4.App.Fragment, SISMobileAndroid.Helpers.IBackButtonListener
    {

        private string uloga;
        private TokenModel korisnik;
        private UceniciRoditeljaListModelItem odabraniUcenik;
        private SifarnikModel odabranaSkola;

        private ScrollView scrollView;

        private GridView gridView;
        private View mojView;

        private TextView dvijeSedmiceDatum;
        private TableRow tableRowDani;

        private ListView danasListView;
        private ListView nadolazeceAktivnostiListView;
        private ListView posljednjeAktivnostiList;

        SwipeRefreshLayout swipeRefreshLayout;

        private TextView odabraniDanDatum;
        private TextView odabraniDanDanas;

        private ImageButton dvijeSedmiceLijevoBtn;
        private ImageButton dvijeSedmiceDesnoBtn;

        private LinearLayout odabraniCasoviLayout;
        private ListView casoviListView;
        private Button prikaziVise;

        private CasoviDashboardListModel danasnjiCasovi;
        private NaredneSedmiceListModel sljedeceSedmice;
        private DogadjajiListModel nadolazeceAktivnosti;
        private PosljednjeAktivnostiListModel posljednjeAktivnosti;
        private List<Dan> listaDana;

        private OdabraniDan odabraniDan;
        private ObavjestenjaExpandListAdapter mAdapter;
        private ExpandableListView expandableListView;
        private ObavjestenjeListModel posljednjaObavjestenja;

        private FrameLayout obavjestenjaFrame;
        private FrameLayout danasFrame;
        private FrameLayout dvijeSedmiceFrame;
        private FrameLayout nadolazeceAktivnostiFrame;
        private FrameLayout posljednjeAktivnostiFrame;


        List<string> group = new List<string>();
        Dictionary<string, string> dicMyMap = new Dictionary<string, string>();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // uloga stays JSON text: OnCreateView deserializes it before comparing, and
            // PrikaziVise_Click forwards it unchanged.
            this.uloga = Arguments.GetString("uloga");

            var korisnikJSON = Arguments.GetString("korisnik");
            // The literal "null" covers an argument produced by serializing a null object with
            // JsonConvert, as PrikaziVise_Click does.
            if (korisnikJSON == "null" || korisnikJSON == null)
            {
                var message = Resource.String.korisnik_ucenici_not_null;
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
            }
            else
            {
                // When this branch is skipped, korisnik stays null and the greeting in
                // OnCreateView shows no name.
                this.korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJSON);
            }

            var odabraniUcenikJSON = Arguments.GetString("odabraniUcenik");
            // Only a missing argument is caught here. The text "null" deserializes to a null item,
            // so in both cases odabraniUcenik is null and every odabraniUcenik?.Id below yields
            // null.
            if (odabraniUcenikJSON == null)
            {
                var message = Resource.String.korisnik_ucenici_not_null;
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
            }
            else
            {
                this.odabraniUcenik = JsonConvert.DeserializeObject<UceniciRoditeljaListModelItem>(odabraniUcenikJSON);
            }

            // Every request below reads odabranaSkola.Id, so this must be set before OnCreateView
            // starts them.
            var config = new SQLiteConfig();
            this.odabranaSkola = config.GetSkolu();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.dashboard, container, false);

            this.mojView = view;

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorPrimary, Resource.Color.colorPrimaryDark, Resource.Color.colorAccent, Resource.Color.mtrl_snackbar_background_color);


            // Detach and Attach recreate this fragment's view, so OnCreateView runs again and
            // reissues every request. The spinner is cleared at once, not when the data comes
            // back.
            swipeRefreshLayout.Refresh += (sender, e) =>
            {
                var fragmentTransaction = FragmentManager.BeginTransaction();
                fragmentTransaction.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };


            this.scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView1);

            this.gridView = view.FindViewById<GridView>(Resource.Id.gridView);
            // Handles user taps and the PerformItemClick calls from OdaberiDan and
            // PomjeriOdabraniDan alike. It clears Klikan and the highlight of the previous day,
            // stores the new cell and index, highlights the new cell and shows its classes.
            this.gridView.ItemClick += (sender, args) =>
            {

                if(this.odabraniDan != null)
                {
                    this.listaDana[this.odabraniDan.Position].Klikan = false;
                    this.odabraniDan.Layout.SetBackgroundResource(Resource.Drawable.gridLayout_style);
                }

                this.odabraniDan = new OdabraniDan
                {
                    Layout = (LinearLayout)args.View,
                    Position = args.Position
                };

                args.View.SetBackgroundResource(Resource.Drawable.style_za_odabrani_gridLayout);
                this.PrikaziCasove(this.listaDana[args.Position]);
            };

            this.dvijeSedmiceDatum = view.FindViewById<TextView>(Resource.Id.dvijeSedmiceDatum);
            this.tableRowDani = view.FindViewById<TableRow>(Resource.Id.tableRowDani);


            this.odabraniDanDatum = view.FindViewById<TextView>(Resource.Id.odabraniDanDatum);
            this.odabraniDanDanas = view.FindViewById<TextView>(Resource.Id.odabraniDanDanas);
            // The "today" marker starts hidden; PrikaziCasove shows it only when the chosen day is
            // today.
            this.odabraniDanDanas.Visibility = ViewStates.Gone;

            this.dvijeSedmiceLijevoBtn = view.FindViewById<ImageButton>(Resource.Id.dvijeSedmiceLijevoBtn);
            this.dvijeSedmiceDesnoBtn = view.FindViewById<ImageButton>(Resource.Id.dvijeSedmiceDesnoBtn);
            this.dvijeSedmiceLijevoBtn.Click += delegate
            {
                this.PomjeriOdabraniDan(-1);
            };
            this.dvijeSedmiceDesnoBtn.Click += delegate
            {
                this.PomjeriOdabraniDan(1);
            };

            this.casoviListView = view.FindViewById<ListView>(Resource.Id.casoviListView);
            this.danasListView = view.FindViewById<ListView>(Resource.Id.danasListView);
            this.nadolazeceAktivnostiListView = view.FindViewById<ListView>(Resource.Id.nadolazeceAktivnostiListView);
            this.posljednjeAktivnostiList = view.FindViewById<ListView>(Resource.Id.posljednjeAktivnostiList);



            var dobrodosliText = view.FindViewById<TextView>(Resource.Id.dobrodosli);
            dobrodosliText.Text = dobrodosliText.Text + " " + this.korisnik?.Vlasnik.PunoIme;
            var datumText = view.FindViewById<TextView>(Resource.Id.datum);
            // No culture is given, so the month name follows the device's current culture.
            datumText.Text = System.DateTime.Now.ToString("dd. MMMM yyyy.");

            this.obavjestenjaFrame = view.FindViewById<FrameLayout>(Resource.Id.obavjestenjaFrame);
            // Each section starts hidden and its Vrati* method reveals it only for a non-empty
            // result, so a failed or empty request leaves that section absent.
            this.obavjestenjaFrame.Visibility = ViewStates.Gone;

            this.danasFrame = view.FindViewById<FrameLayout>(Resource.Id.danasFrame);
            this.danasFrame.Visibility = ViewStates.Gone;
            this.dvijeSedmiceFrame = view.FindViewById<FrameLayout>(Resource.Id.dvijeSedmiceFrame);
            this.dvijeSedmiceFrame.Visibility = ViewStates.Gone;
            this.nadolazeceAktivnostiFrame = view.FindViewById<FrameLayout>(Resource.Id.nadolazeceAktivnostiFrame);
            this.nadolazeceAktivnostiFrame.Visibility = ViewStates.Gone;
            this.posljednjeAktivnostiFrame = view.FindViewById<FrameLayout>(Resource.Id.posljednjeAktivnostiFrame);
            this.posljednjeAktivnostiFrame.Visibility = ViewStates.Gone;

            expandableListView = view.FindViewById<ExpandableListView>(Resource.Id.expandableListView);
            expandableListView.GroupClick += new System.EventHandler<ExpandableListView.GroupClickEventArgs>(ExpandableListView_GroupClick);

            this.prikaziVise = view.FindViewById<Button>(Resource.Id.btnPrikazi);

            this.prikaziVise.Click += PrikaziVise_Click;

            // The role is stored as a JSON string literal, so it is deserialized before the
            // comparison. For "Roditelj" the frame stays hidden unless VratiDanasnjeCasoveUcenika
            // later gets items. For any other role it shows at once, even before data arrives.
            if(JsonConvert.DeserializeObject < string > (this.uloga) == "Roditelj")
            {
                this.danasFrame.Visibility = ViewStates.Gone;
            }
            else
            {
                this.danasFrame.Visibility = ViewStates.Visible;
            }
            // The tasks are discarded, not awaited, so the requests run concurrently and finish in
            // any order. An exception inside any of them is not observed here.
            _ = VratiDanasnjeCasoveUcenika();
            _ = VratiSljedeceDvijeSedmice();
            _ = VratiNadolazeceAktivnosti();
            _ = VratiPosljednjeAktivnosti();
            _ = VratiZadnjaObavjestenja();

            ((MainActivity)Activity).SetTitle(Resource.String.dashboard);

            var title = GetText(Resource.String.dashboard);
            ((MainActivity)Activity).SetToolbarBack(false, title);

            // Keeps the bottom navigation on the dashboard tab; the check skips the assignment
            // when that tab is already selected.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_dashboard)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_dashboard;
            }

            this.scrollView.ScrollTo(0, 0);

            return view;
        }

        public async Task VratiSljedeceDvijeSedmice()
        {
            // The date is formatted with the invariant culture, so the query does not depend on
            // the device locale.
            var _clientRequestSljedeceDvijeSedmice = new ClientRequest("/cas/sljedece-dvije-sedmice", Method.GET);
            //trenutni datum
            _clientRequestSljedeceDvijeSedmice.AddParameter("datumRequesta", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), ParameterType.QueryString);
            _clientRequestSljedeceDvijeSedmice.AddParameter("sve", true, ParameterType.QueryString);
            _clientRequestSljedeceDvijeSedmice.AddParameter("skolaId", this.odabranaSkola.Id, ParameterType.QueryString);
            _clientRequestSljedeceDvijeSedmice.AddParameter("ucenikId", this.odabraniUcenik?.Id, ParameterType.QueryString);

            var responseSljedecaSedmica = await _clientRequestSljedeceDvijeSedmice.ExecuteAsync();
            // Unlike the other sections, this one also accepts data served from the offline
            // database.
            if (responseSljedecaSedmica.Status == ClientResponseStatus.Ok || responseSljedecaSedmica.Status == ClientResponseStatus.FromOfflineDatabase)
            {
                this.sljedeceSedmice = JsonConvert.DeserializeObject<NaredneSedmiceListModel>(responseSljedecaSedmica.Content);

                // Items must hold at least two weeks. Their days are joined into one list, and a
                // grid position is an index into it; PomjeriOdabraniDan relies on 14 entries.
                this.listaDana = this.sljedeceSedmice.Items[0].Dani.Concat(this.sljedeceSedmice.Items[1].Dani).ToList();

                DateTime prviDatumUnedjelji = this.listaDana.First().Datum;
                DateTime zadnjiDatumUnedjelji = this.listaDana.Last().Datum;
                var sveDate = "";

                // The first date is shortened by what it shares with the last. Same month and year
                // shows only its day, for example "03. - 16. <month> <year>.". A different month
                // in the same year adds the month name. A different year gives the full date. The
                // last date is always written in full.
                if (prviDatumUnedjelji.Month == zadnjiDatumUnedjelji.Month && prviDatumUnedjelji.Year == zadnjiDatumUnedjelji.Year)
                {
                    sveDate += prviDatumUnedjelji.ToString("dd.");
                }
                else if(prviDatumUnedjelji.Month != zadnjiDatumUnedjelji.Month && prviDatumUnedjelji.Year == zadnjiDatumUnedjelji.Year)
                {
                    sveDate += prviDatumUnedjelji.ToString("dd. MMMM");
                }
                else
                {
                    sveDate += prviDatumUnedjelji.ToString("dd. MMMM yyyy.");
                }

                sveDate += " - " + zadnjiDatumUnedjelji.ToString("dd. MMMM yyyy.");

                this.dvijeSedmiceDatum.Text = sveDate;

                this.gridView.Adapter = new SljedeceSedmiceGridViewAdapter(this.listaDana);

                // Not awaited; OdaberiDan waits briefly before simulating the click.
                _ = OdaberiDan();
                this.scrollView.ScrollTo(0, 0);
            }
        }

        /// <summary>
        /// Sets the initial selection after a 0.1 s pause once the adapter is set, which gives the
        /// grid a chance to create its cells so GetViewByPosition can return the on-screen cell. If
        /// no day has Klikan set, the two-week frame stays hidden and nothing is selected.
        /// </summary>
        public async Task OdaberiDan()
        {
            await Task.Delay(TimeSpan.FromSeconds(0.1));
            // The day the server marked with Klikan becomes the initial selection; the frame
            // appears and the day is clicked only when there is one.
            var prviOdabraniDan = this.listaDana.Where(x => x.Klikan == true).FirstOrDefault();
            if(prviOdabraniDan != null) { 
            this.dvijeSedmiceFrame.Visibility = ViewStates.Visible;
            LinearLayout line = (LinearLayout)GetViewByPosition(this.listaDana.IndexOf(prviOdabraniDan), this.gridView);
            this.gridView.PerformItemClick(line, this.listaDana.IndexOf(prviOdabraniDan), this.gridView.Adapter.GetItemId(this.listaDana.IndexOf(prviOdabraniDan)));
            }


        }
        
        /// <summary>
        /// Returns the grid's child view when pos is in the visible range; otherwise it asks the
        /// adapter for a new view not attached to the grid. Example: first visible 0 and 7 children
        /// make positions 0 to 6 visible, so pos 4 gives child 4 and pos 9 gives an adapter-built
        /// view.
        /// </summary>
        public View GetViewByPosition(int pos, GridView gridView)
        {
            int firstListItemPosition = gridView.FirstVisiblePosition;
            int lastListItemPosition = firstListItemPosition + gridView.ChildCount - 1;

            if (pos < firstListItemPosition || pos > lastListItemPosition)
            {
                return gridView.Adapter.GetView(pos, null, gridView);
            }
            else
            {
                int childIndex = pos - firstListItemPosition;
                return gridView.GetChildAt(childIndex);
            }
        }
        public void PrikaziCasove(Dan dan)
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            // Takes the current culture's day name and upper-cases only its first letter.
            string dayName = ci.DateTimeFormat.GetDayName(dan.Datum.DayOfWeek).Substring(0, 1).ToUpper() + ci.DateTimeFormat.GetDayName(dan.Datum.DayOfWeek).Substring(1);
            var gridText = dayName + ", " + dan.Datum.ToString("dd. MMMM yyyy.");

            // For today's date the "today" marker is shown and a space is prepended to the text.
            if (dan.Datum.Date == DateTime.Now.Date)
            {
                this.odabraniDanDanas.Visibility = ViewStates.Visible;
                gridText = " " + gridText;
            }
            else
            {
                this.odabraniDanDanas.Visibility = ViewStates.Gone;
            }

            this.odabraniDanDatum.Text = gridText;
            // With no Casovi the list keeps its previous adapter and contents.
            if(dan.Casovi != null) { 
            this.casoviListView.Adapter = new CasoviAdapter(dan.Casovi);
                ListViewHelper.JustifyListViewHeightBasedOnChildren(this.casoviListView);

            }
        }

        /// <summary>
        /// Expects a day to be selected already, since odabraniDan is dereferenced at once. A step
        /// of ±1 wraps at the ends of the 14-day grid: index 0 with -1 becomes 13, and 13 with +1
        /// becomes 0. The highlight removed here is cleared again by the grid click handler.
        /// </summary>
        public void PomjeriOdabraniDan(int delta)
        {
            this.odabraniDan.Layout.SetBackgroundResource(Resource.Drawable.gridLayout_style);
            int newIndex = this.odabraniDan.Position + delta;
            if(newIndex == -1)
            {
                newIndex = 13;
            }
            if (newIndex == 14)
            {
                newIndex = 0;
            }

            LinearLayout line = (LinearLayout)GetViewByPosition(newIndex, this.gridView);
            this.gridView.PerformItemClick(line, newIndex, this.gridView.Adapter.GetItemId(newIndex));
        }

        public async Task VratiDanasnjeCasoveUcenika()
        {
            var _clientRequestDanasnjiCasovi = new ClientRequest("/edashboard/danasnji-casovi", Method.GET);
            _clientRequestDanasnjiCasovi.AddParameter("datumRequesta", DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), ParameterType.QueryString);
            _clientRequestDanasnjiCasovi.AddParameter("sve", true, ParameterType.QueryString);
            _clientRequestDanasnjiCasovi.AddParameter("skolaId", this.odabranaSkola.Id, ParameterType.QueryString);
            // Unlike the other requests, this one sends osobaId 0 and no student id.
            _clientRequestDanasnjiCasovi.AddParameter("osobaId", 0, ParameterType.QueryString);

            var responseDanasnjiCasovi = await _clientRequestDanasnjiCasovi.ExecuteAsync();
            // The adapter is set even for an empty list, but the frame is revealed only when items
            // exist.
            if (responseDanasnjiCasovi.IsOkNotEmpty())
            {
                this.danasnjiCasovi = JsonConvert.DeserializeObject<CasoviDashboardListModel>(responseDanasnjiCasovi.Content);
                if (this.danasnjiCasovi != null)
                {
                    if(this.danasnjiCasovi.Items.Count > 0)
                    {
                        this.danasFrame.Visibility = ViewStates.Visible;
                    }
                    
                    this.danasListView.Adapter = new DanasListAdapter(this.danasnjiCasovi.Items);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(this.danasListView);


                    this.scrollView.ScrollTo(0, 0);
                }
            }
        }

        public async Task VratiNadolazeceAktivnosti()
        {
            var _clientRequestNadolazeceAktivnosti = new ClientRequest("/dogadjaj", Method.GET);
            _clientRequestNadolazeceAktivnosti.AddParameter("skolaId", this.odabranaSkola.Id , ParameterType.QueryString);
            // This request uses a year-month-day date format, not the MM/dd/yyyy used by the
            // others.
            _clientRequestNadolazeceAktivnosti.AddParameter("datumOd", DateTime.Now.ToString("yyyy-MM-dd"), ParameterType.QueryString);
            _clientRequestNadolazeceAktivnosti.AddParameter("ucenikId", this.odabraniUcenik?.Id, ParameterType.QueryString);

            var responseNadolazeceAktivnosti = await _clientRequestNadolazeceAktivnosti.ExecuteAsync();
            if (responseNadolazeceAktivnosti.IsOkNotEmpty())
            {
                this.nadolazeceAktivnosti = JsonConvert.DeserializeObject<DogadjajiListModel>(responseNadolazeceAktivnosti.Content);
                if (this.nadolazeceAktivnosti != null)
                {
                    if (this.nadolazeceAktivnosti.Items.Count > 0)
                    {
                        this.nadolazeceAktivnostiFrame.Visibility = ViewStates.Visible;
                    }
                    this.nadolazeceAktivnostiListView.Adapter = new NadolazeceAktivnostiAdapter(this.nadolazeceAktivnosti.Items);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(this.nadolazeceAktivnostiListView);

                    this.scrollView.ScrollTo(0, 0);
                }
            }
        }

        public async Task VratiPosljednjeAktivnosti()
        {
            var _clientRequestPosljednjaAktivnostModel = new ClientRequest("/edashboard/log", Method.GET);
                // Asks for the first page of 10 log entries.
                _clientRequestPosljednjaAktivnostModel.AddParameter("count", 10, ParameterType.QueryString);
                _clientRequestPosljednjaAktivnostModel.AddParameter("page", 1, ParameterType.QueryString);
                _clientRequestPosljednjaAktivnostModel.AddParameter("sve", false, ParameterType.QueryString);
                _clientRequestPosljednjaAktivnostModel.AddParameter("skolaId", this.odabranaSkola.Id, ParameterType.QueryString);
                _clientRequestPosljednjaAktivnostModel.AddParameter("ucenikId", this.odabraniUcenik?.Id, ParameterType.QueryString);

                var responsePosljednjaAktivnostModel = await _clientRequestPosljednjaAktivnostModel.ExecuteAsync();
                if (responsePosljednjaAktivnostModel.IsOkNotEmpty())
                {
                    this.posljednjeAktivnosti = JsonConvert.DeserializeObject<PosljednjeAktivnostiListModel>(responsePosljednjaAktivnostModel.Content);
                    if (this.posljednjeAktivnosti != null)
                    {
                        if (this.posljednjeAktivnosti.Items.Count > 0)
                    {
                        this.posljednjeAktivnostiFrame.Visibility = ViewStates.Visible;
                    }
                        this.posljednjeAktivnostiList.Adapter = new PosljednjeAktivnostiAdapter(this.posljednjeAktivnosti.Items);
                        ListViewHelper.JustifyListViewHeightBasedOnChildren(this.posljednjeAktivnostiList);

                        this.scrollView.ScrollTo(0, 0);
                    }
                }
            }

        public async Task VratiZadnjaObavjestenja()
        {
            var _clientRequestPosljednjaObavjestenja = new ClientRequest("/edashboard/obavjestenja/{count}", Method.GET);
            // The value fills the {count} URL segment, giving the path
            // /edashboard/obavjestenja/10.
            _clientRequestPosljednjaObavjestenja.AddParameter("count", 10, ParameterType.UrlSegment);


            var responsePosljednjaObavjestenja = await _clientRequestPosljednjaObavjestenja.ExecuteAsync();
            if (responsePosljednjaObavjestenja.IsOkNotEmpty())
            {
                this.posljednjaObavjestenja = JsonConvert.DeserializeObject<ObavjestenjeListModel>(responsePosljednjaObavjestenja.Content);
                if (this.posljednjaObavjestenja != null)
                {
                    if (this.posljednjaObavjestenja.Items.Count > 0) 
                    {
                        this.obavjestenjaFrame.Visibility = ViewStates.Visible;
                    }
                    // Up to 10 notices are fetched but at most 4 are shown. With 4 items all show
                    // and the button is hidden. With 5 or 7 items, 4 show and the button stays to
                    // open the full list.
                    if(this.posljednjaObavjestenja.Items.Count < 5)
                    {
                        this.prikaziVise.Visibility = ViewStates.Gone;
                    }

                    mAdapter = new ObavjestenjaExpandListAdapter(Activity, this.posljednjaObavjestenja.Items.Take(4).ToList());

                    this.expandableListView.SetAdapter(mAdapter);

                    ListViewHelper.JustifyListViewHeightBasedOnChildren(this.expandableListView);

                    this.scrollView.ScrollTo(0, 0);
                }
            }
        }

        /// <summary>
        /// The helper recomputes the list height for the clicked group before toggling it between
        /// expanded and collapsed.
        /// </summary>
        void ExpandableListView_GroupClick(object sender, ExpandableListView.GroupClickEventArgs e)
        {
            ListViewHelper.SetListViewHeightObavjestenja(expandableListView, e.GroupPosition);

            if (expandableListView.IsGroupExpanded(e.GroupPosition))
            {
                expandableListView.CollapseGroup(e.GroupPosition);
            }
            else
            {
                expandableListView.ExpandGroup(e.GroupPosition);
            }
        }

        /// <summary>
        /// Opens the full notices screen with the same three arguments. korisnik and odabraniUcenik
        /// are re-serialized, so a null one is sent as the text "null". Adding to the back stack
        /// makes back return here.
        /// </summary>
        private void PrikaziVise_Click(object sender, EventArgs e)
        {
            var fragment = new ObavjestenjaFragment();
            var bundle = new Bundle();
            bundle.PutString("uloga", this.uloga);
            bundle.PutString("korisnik", JsonConvert.SerializeObject(this.korisnik));
            bundle.PutString("odabraniUcenik", JsonConvert.SerializeObject(this.odabraniUcenik));
          
            fragment.Arguments = bundle;
            var fragmentTransaction = FragmentManager.BeginTransaction();
            fragmentTransaction.Replace(Resource.Id.content_frame, fragment, "obavjestenja")
                .AddToBackStack("obavjestenja")
                .Commit();
        }

        /// <summary>
        /// Back on the dashboard finishes the hosting activity instead of popping fragments.
        /// </summary>
        public void OnBackPressed()
        {
            Activity.Finish();
        }
    }
}
