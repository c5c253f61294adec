/*
 * Shows a student's grades per subject for one of two semesters, switched with two toggle buttons,
 * and opens a subject's grade detail on tap. OnCreate reads the role, the user token and the
 * selected student from the arguments, and OnCreateView wires the views and starts
 * VratiOcjeneUcenika without awaiting it. That method loads the semesters for odabraniUcenik.Id
 * into ocjene, picks the active semester and passes its subjects to PrikaziOcjene, which records
 * them in prikazaneOcjene. The toggle handlers show the first or second entry of ocjene.Items.
 * OcjeneListView_ItemClick forwards the tapped subject with the same three arguments to
 * OcjenePredmetaFragment.
 */
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Adapters.Ocjene;
using SISMobileAndroid.Adapters.Ocjene.Ocjene_predmeta;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Ocjene;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Ucenici;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Ocjene.Fragments
{
    public class OcjeneFragment : Android.Support.V4.App.Fragment
    {
        string uloga;
        TokenModel korisnik;
        UceniciRoditeljaListModelItem odabraniUcenik;

        View view;
        ScrollView scrollView;
        SwipeRefreshLayout swipeRefreshLayout;
        TextView aritmetickaSredinaTextView;
        ListView ocjeneListView;
        ToggleButton prvoPolugodisteToggleBtn;
        ToggleButton drugoPolugodisteToggleBtn;
        /// <summary>
        /// The list currently bound to the adapter; row positions in OcjeneListView_ItemClick index
        /// into it.
        /// </summary>
        List<OcjeneUcenikaPredmet> prikazaneOcjene;
        /// <summary>
        /// Null until VratiOcjeneUcenika has parsed a response. Items[0] is treated as the first
        /// semester and Items[1] as the second.
        /// </summary>
        OcjeneUcenikaUDnevnikuListModel ocjene;

        /// <summary>
        /// No await runs here, so the fields are all set before OnCreate returns.
        /// </summary>
        public override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            uloga = Arguments.GetString("uloga");

            int toastPoruka = Resource.String.OcekivaniParametriFali;

            string korisnikJson = Arguments.GetString("korisnik");
            // The text "null" is what JsonConvert.SerializeObject gives for a null object.
            // OcjeneListView_ItemClick can pass that text when korisnik was never set, so it is
            // treated like a missing argument.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);

            }

            string odabraniUcenikJson = Arguments.GetString("odabraniUcenik");
            if (odabraniUcenikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
            {
                odabraniUcenik = JsonConvert.DeserializeObject<UceniciRoditeljaListModelItem>(odabraniUcenikJson);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.OcjeneFragment, container, false);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.spinerColor1, Resource.Color.spinerColor2,
                Resource.Color.colorPrimary, Resource.Color.spinerColor4);

            // Detaching and re-attaching reruns OnCreateView, and with it the request. The spinner
            // is stopped immediately.
            swipeRefreshLayout.Refresh += (sender, e) =>
            {
                Android.Support.V4.App.FragmentTransaction tr = FragmentManager.BeginTransaction();
                tr.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };

            scrollView = view.FindViewById<ScrollView>(Resource.Id.ocjene_scrollview);
            // Keeps the scroll view from taking focus and puts it at its top.
            scrollView.Focusable = false;
            scrollView.SmoothScrollTo(0, 0);
            aritmetickaSredinaTextView = view.FindViewById<TextView>(Resource.Id.aritmetickaSredinaTextView);
            ocjeneListView = view.FindViewById<ListView>(Resource.Id.ocjeneListView);
            prvoPolugodisteToggleBtn = view.FindViewById<ToggleButton>(Resource.Id.prvoPolugodisteToggleBtn);
            drugoPolugodisteToggleBtn = view.FindViewById<ToggleButton>(Resource.Id.drugoPolugodisteToggleBtn);
            prvoPolugodisteToggleBtn.Click += PrvoPolugodisteToggleBtn_Click;
            drugoPolugodisteToggleBtn.Click += DrugoPolugodisteToggleBtn_Click;

            ocjeneListView.ItemClick += OcjeneListView_ItemClick;

            // Not awaited: the view is returned while the request runs, and the list and toggles
            // update when it finishes.
            var vratiOcjene = VratiOcjeneUcenika();

            ((MainActivity)Activity).SetTitle(Resource.String.OcjeneNaziv);
            string backText = GetText(Resource.String.OcjeneNaziv);
            ((MainActivity)Activity).SetToolbarBack(false, backText);

            // When the bottom navigation shows another tab, it is switched to the grades tab and
            // the top back stack entry is popped.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_grades)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_grades;
                FragmentManager.PopBackStack();
            }

            return view;
        }

        /// <summary>
        /// A null list is still stored, which clears prikazaneOcjene, but the current adapter is
        /// left untouched.
        /// </summary>
        public void PrikaziOcjene(List<OcjeneUcenikaPredmet> ocjene)
        {
            prikazaneOcjene = ocjene;
            if (ocjene != null)
            {
                ocjeneListView.Adapter = new OcjeneAdapter(ocjene);
                ListViewHelper.JustifyListViewHeightBasedOnChildren(ocjeneListView);
                scrollView.SmoothScrollTo(0, 0);
            }
        }

        public async Task VratiOcjeneUcenika()
        {
            ClientRequest request = new ClientRequest("/ocjeneudnevniku/ucenik/{ucenikId}", Method.GET);
            request.AddParameter("ucenikId", odabraniUcenik.Id, ParameterType.UrlSegment);

            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                this.ocjene = JsonConvert.DeserializeObject<OcjeneUcenikaUDnevnikuListModel>(response.Content);

                // The second semester button is disabled when there is only one semester or the
                // last one has no subjects. For example, with two items whose last has zero
                // Predmeti, it is disabled.
                if (ocjene.Items.Count < 2 || ocjene.Items.Last().Predmeti.Count == 0)
                {
                    drugoPolugodisteToggleBtn.Enabled = false;
                }

                // Only the first semester's average decides the text size and weight.
                var imaAritmetickuSredinu = ocjene.Items.First().AritmetickaSredina.HasValue;
                if (imaAritmetickuSredinu)
                {
                    aritmetickaSredinaTextView.TextSize = 24;
                    aritmetickaSredinaTextView.SetTypeface(aritmetickaSredinaTextView.Typeface, Android.Graphics.TypefaceStyle.Bold);
                }
                else
                {
                    aritmetickaSredinaTextView.TextSize = 18;
                    aritmetickaSredinaTextView.SetTypeface(aritmetickaSredinaTextView.Typeface, Android.Graphics.TypefaceStyle.Normal);
                }

                // The Aktivno flag of the first item chooses which semester is shown and which
                // toggle starts checked; when it is false, the second item is shown.
                if (ocjene.Items.First().Aktivno)
                {
                    PrikaziOcjene(ocjene.Items.First().Predmeti);
                    prvoPolugodisteToggleBtn.Checked = true;
                    drugoPolugodisteToggleBtn.Checked = false;
                }
                else
                {
                    PrikaziOcjene(ocjene.Items[1].Predmeti);
                    drugoPolugodisteToggleBtn.Checked = true;
                    prvoPolugodisteToggleBtn.Checked = false;
                }

                scrollView.FullScroll(FocusSearchDirection.Up);
            }
        }

        /// <summary>
        /// A ToggleButton flips its Checked state before Click fires. Unchecked here means the user
        /// tapped the already selected button, so it is re-checked and nothing reloads. Checked
        /// means a switch from the first semester, so the other button is unchecked and Items[1] is
        /// shown.
        /// </summary>
        private void DrugoPolugodisteToggleBtn_Click(object sender, EventArgs e)
        {
            if (!drugoPolugodisteToggleBtn.Checked)
            {
                prvoPolugodisteToggleBtn.Checked = false;
                drugoPolugodisteToggleBtn.Checked = true;
            }
            else
            {
                prvoPolugodisteToggleBtn.Checked = false;
                drugoPolugodisteToggleBtn.Checked = true;
                // With no data loaded yet, ocjene?. yields null and PrikaziOcjene leaves the list
                // as it is.
                PrikaziOcjene(ocjene?.Items[1].Predmeti);
            }
        }

        /// <summary>
        /// Mirrors DrugoPolugodisteToggleBtn_Click for the first semester, showing Items.First()
        /// only when the button has just become checked.
        /// </summary>
        private void PrvoPolugodisteToggleBtn_Click(object sender, EventArgs e)
        {
            if (!prvoPolugodisteToggleBtn.Checked)
            {
                prvoPolugodisteToggleBtn.Checked = true;
                drugoPolugodisteToggleBtn.Checked = false;
            }
            else
            {
                prvoPolugodisteToggleBtn.Checked = true;
                drugoPolugodisteToggleBtn.Checked = false;
                PrikaziOcjene(ocjene?.Items.First().Predmeti);
            }
        }

        /// <summary>
        /// Passes the tapped subject along with the role, user and student this fragment received,
        /// so the detail fragment gets the same argument keys this one reads.
        /// </summary>
        private void OcjeneListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            OcjenePredmetaFragment ocjenePredmeta = new OcjenePredmetaFragment();
            Bundle arg = new Bundle();
            arg.PutString("predmet", JsonConvert.SerializeObject(prikazaneOcjene[e.Position]));
            arg.PutString("uloga", uloga);
            arg.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            arg.PutString("odabraniUcenik", JsonConvert.SerializeObject(odabraniUcenik));
            ocjenePredmeta.Arguments = arg;

            // Uses content_frame as the container and a back stack entry named ocjenePredmeta, so
            // back returns here.
            FragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.content_frame, ocjenePredmeta, "ocjenePredmeta")
                .AddToBackStack("ocjenePredmeta")
                .Commit();
        }
    }
}
