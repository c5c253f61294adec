/*
 * Attendance screen for the selected student. OnCreate reads the role, the user and the student
 * from JSON string arguments. OnCreateView then shows the name and first school and starts two
 * requests without awaiting them: one for today's lessons, which sets the class name, and one for
 * behaviour and absences, which sets the behaviour tag and fills the absences list. Tapping or
 * long-pressing a row opens IzostanakFragment for that absence. A swipe refresh rebuilds the view,
 * which sends both requests again.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Ucenici;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Prisustvo.Fragments
{
    public class PrisustvoFragment : Android.Support.V4.App.Fragment
    {
        private string uloga;
        private TokenModel korisnik;
        private UceniciRoditeljaListModelItem odabraniUcenik;
        private SwipeRefreshLayout swipeRefreshLayout;
        private ImageView avatar;
        private TextView nazivUcenika;
        private TextView razredUcenika;
        private TextView skolaUcenika;
        private TextView vladanjeStatus;
        private ListView priusustvaList;
        private CasoviDashboardListModel danasnjiCasovi;
        /// <summary>
        /// Holds the rows behind priusustvaList, so a click position maps straight to an absence.
        /// </summary>
        private List<IzostanciUcenika> izostanci;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var resource = Resource.String.SomethingWentWrong;
            uloga = Arguments.GetString("uloga");
            var korisnikJson = Arguments.GetString("korisnik");
            // Json.NET serializes a null object as the text "null", so that literal is treated as
            // missing, just like a null string.
            if (korisnikJson != null && korisnikJson != "null")
            {
                this.korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, resource, ToastLength.Short).Show();
            }
            var odabraniUcenikJson = Arguments.GetString("odabraniUcenik");
            // Without the student only a toast is shown and odabraniUcenik stays unset.
            if(odabraniUcenikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, resource, ToastLength.Short).Show();
                return;
            }
            this.odabraniUcenik = JsonConvert.DeserializeObject<UceniciRoditeljaListModelItem>(odabraniUcenikJson);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.PrisustvoFragment, container, false);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorAccent, Resource.Color.colorPrimaryDark, Resource.Color.colorPrimary, Resource.Color.colorPrimaryLight);
            // Detaching and reattaching the fragment destroys and recreates its view, so
            // OnCreateView runs again and both requests are resent. The spinner is stopped at once
            // because those requests are not awaited here.
            swipeRefreshLayout.Refresh += delegate
            {
                FragmentTransaction fragTransaction = FragmentManager.BeginTransaction();
                fragTransaction.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };
            nazivUcenika = view.FindViewById<TextView>(Resource.Id.nazivUcenika);
            razredUcenika = view.FindViewById<TextView>(Resource.Id.razredUcenika);
            skolaUcenika = view.FindViewById<TextView>(Resource.Id.skolaUcenika);
            vladanjeStatus = view.FindViewById<TextView>(Resource.Id.vladanjeStatus);
            priusustvaList = view.FindViewById<ListView>(Resource.Id.priusustvaList);
            priusustvaList.ItemClick += PriusustvaList_ItemClick;
            priusustvaList.ItemLongClick += PriusustvaList_ItemLongClick;

            nazivUcenika.Text = odabraniUcenik.ImeIPrezime;
            // Only the first school is used, both here and in both requests, so Skole needs at
            // least one entry.
            var skolaNaziv = odabraniUcenik.Skole[0].SkolaNaziv;
            skolaUcenika.Text = skolaNaziv;

            // Both tasks start here and are not awaited. Because they start on the UI thread, the
            // code after each await runs there too and can set views. They may finish in either
            // order, since each writes different views.
            var vratiDanasnjeCasove = VratiDanasnjeCasoveUcenika();
            var vratiVladanje = VratiVladanjeUcenika();
            var title = GetText(Resource.String.Prisustvo);
            (Activity as Activities.Main.MainActivity).SetToolbarBack(false, title);
            ((Activities.Main.MainActivity)Activity).SetTitle(Resource.String.Prisustvo);
            // If the bottom navigation does not already show the attendance item, that item is
            // selected and the top back stack entry is popped.
            if (((Activities.Main.MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_absence)
            {
                ((Activities.Main.MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_absence;
                FragmentManager.PopBackStack();
            }
            return view;
        }

        public async Task VratiVladanjeUcenika()
        {
            // Asks for the student's behaviour and absences at the first school. A response that
            // is not OK with content changes nothing on screen.
            ClientRequest request = new ClientRequest("vladanje/vladanje-izostanci", RestSharp.Method.GET);
            request.AddParameter("ucenikId", odabraniUcenik.Id, RestSharp.ParameterType.QueryString);
            request.AddParameter("skolaId", odabraniUcenik.Skole[0].SkolaId, RestSharp.ParameterType.QueryString);
            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                var item = JsonConvert.DeserializeObject<VladanjeIzostanciModel>(response.Content);
              
                if (item != null)
                {
                    // The behaviour grade text goes through DajTag; for example "primjerno"
                    // becomes the label "Primjerno" on the ok background.
                    var tags = DajTag(item.Vladanje);
                    vladanjeStatus.Text = tags.Text;
                    vladanjeStatus.SetBackgroundResource(tags.Boja);

                    // The absences list uses only the first group in Items.
                    // Adapter and click source share one list, so positions from item events index
                    // the same absences.
                    priusustvaList.Adapter = new Adapters.PrisustvoAdapter(item.Items[0].Items);
                    izostanci = item.Items[0].Items;
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(priusustvaList);
                }
            }
        }
        public async Task VratiDanasnjeCasoveUcenika()
        {
            // Today's lessons for the student at the first school; Skole.First() and Skole[0] give
            // the same entry.
            ClientRequest request = new ClientRequest("/edashboard/danasnji-casovi", RestSharp.Method.GET);
            // The date is formatted with the invariant culture as month/day/year, so day 5 of
            // month 11 is sent as 11/05 followed by the four-digit year, whatever the device
            // language.
            request.AddParameter("datumRequesta", DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), RestSharp.ParameterType.QueryString);
            request.AddParameter("sve", true, RestSharp.ParameterType.QueryString);
            request.AddParameter("skolaId", odabraniUcenik.Skole.First().SkolaId, RestSharp.ParameterType.QueryString);
            request.AddParameter("osobaId", odabraniUcenik.Id, RestSharp.ParameterType.QueryString);

            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                danasnjiCasovi = JsonConvert.DeserializeObject<CasoviDashboardListModel>(response.Content);
                // A day without lessons leaves the class unset.
                if (danasnjiCasovi != null && danasnjiCasovi.Items.Count > 0)
                {
                    razredUcenika.Text = danasnjiCasovi.Items[0].Odjeljenje;
                }
            }
        }
        /// <summary>
        /// Maps a status or behaviour text to a label and a background. The three good grades get
        /// ok, "neopravdan" and "loše" get wrong, "zadovoljava" gets the disabled look and
        /// "opravdan" gets the unset look. A null or any other text, for example "odličan", gives
        /// "Neobrađen" with the disabled look. The input is lowered with the device culture, so
        /// "Vrlo Dobro" matches "vrlo dobro".
        /// </summary>
        public IzostanakTagModel DajTag(string tag)
        {
            switch (tag?.ToLower())
            {
                case "opravdan":
                    return new IzostanakTagModel { Text = "Opravdan", Boja = Resource.Drawable.unset_tag_1dp };
                case "neopravdan":
                    return new IzostanakTagModel { Text = "Neopravdan", Boja = Resource.Drawable.wrong_tag_1dp };
                case "primjerno":
                    return new IzostanakTagModel { Text = "Primjerno", Boja = Resource.Drawable.ok_tag_1dp };
                case "vrlo dobro":
                    return new IzostanakTagModel { Text = "Vrlo dobro", Boja = Resource.Drawable.ok_tag_1dp };
                case "dobro":
                    return new IzostanakTagModel { Text = "Dobro", Boja = Resource.Drawable.ok_tag_1dp };
                case "zadovoljava":
                    return new IzostanakTagModel { Text = "Zadovoljava", Boja = Resource.Drawable.disabled_tag_1dp };
                case "loše":
                    return new IzostanakTagModel { Text = "Loše", Boja = Resource.Drawable.wrong_tag_1dp };
                default:
                    return new IzostanakTagModel { Text = "Neobrađen", Boja = Resource.Drawable.disabled_tag_1dp };
            }
        }

        /// <summary>
        /// A long press opens the same detail as a tap. Both read izostanci, which is only set
        /// once the absences response has arrived.
        /// </summary>
        private void PriusustvaList_ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // The row position indexes izostanci directly, which matches because the adapter was
            // built from this same list.
            var item = izostanci[e.Position];
            IzostanakOnClickItem(item);
        }

        private void PriusustvaList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var item = izostanci[e.Position];
            IzostanakOnClickItem(item);
        }

        /// <summary>
        /// The absence is passed as JSON under "izostanakObj", the key IzostanakFragment reads
        /// back. Replacing content_frame and adding the transaction to the back stack lets back
        /// return to this list.
        /// </summary>
        private void IzostanakOnClickItem(IzostanciUcenika item)
        {
            IzostanakFragment nextFrag = new IzostanakFragment();
            Bundle b = new Bundle();
            b.PutString("izostanakObj", JsonConvert.SerializeObject(item));
            nextFrag.Arguments = b;

            FragmentManager.BeginTransaction()
                .Replace(Resource.Id.content_frame, nextFrag, "izostanak")
                .AddToBackStack("izostanak")
                .Commit();
        }
    }
}
