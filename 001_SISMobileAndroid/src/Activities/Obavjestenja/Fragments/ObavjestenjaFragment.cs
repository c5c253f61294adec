/*
 * Shows a list of up to 100 notices fetched from the server and opens the tapped one in a detail
 * fragment. OnCreateView builds the view, wires pull-to-refresh and item taps, and starts
 * VratiObavjestenja without awaiting it, so the view is returned first and the list fills in when
 * the response arrives. VratiObavjestenja keeps the parsed model in the obavjestenja field.
 * ObavjestenjaList_ItemClick reads that same model by row position, serializes the chosen item and
 * hands it to ObavjestenjeSadrzajFragment through its arguments bundle.
 */
using Android.OS;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Activities.Ocjene.Fragments;
using SISMobileAndroid.Adapters.Obavjestenja;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Obavjestenja;
using SISMobileAndroid.Models.Response.Ucenici;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Obavjestenja.Fragments
{
    public class ObavjestenjaFragment : Android.Support.V4.App.Fragment
    {
        SwipeRefreshLayout swipeRefreshLayout;
        ListView obavjestenjaList;
        /// <summary>
        /// Set only by VratiObavjestenja, and it stays null until a response with content has been
        /// parsed.
        /// </summary>
        ObavjestenjeListModel obavjestenja;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.ObavjestenjaFragment, container, false);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.spinerColor1, Resource.Color.spinerColor2,
                Resource.Color.colorPrimary, Resource.Color.spinerColor4);
            // Detaching and re-attaching the fragment runs OnCreateView again, which starts a
            // fresh request. The spinner is turned off at once instead of waiting for that
            // request.
            swipeRefreshLayout.Refresh += (sender, e) =>
            {
                Android.Support.V4.App.FragmentTransaction tr = FragmentManager.BeginTransaction();
                tr.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };
            obavjestenjaList = view.FindViewById<ListView>(Resource.Id.obavjestenjaList);

            obavjestenjaList.ItemClick += ObavjestenjaList_ItemClick;

            // The returned task is not awaited, so this method goes on and returns the view while
            // the request is still running.
            var vratiObavjestenja = VratiObavjestenja();

            string backText = GetText(Resource.String.Objave);
            ((MainActivity)Activity).SetToolbarBack(true, backText);

            ((MainActivity)Activity).SetTitle(Resource.String.Objave);
            // Moves the bottom navigation to the dashboard tab when another tab is selected,
            // then pops the top back stack entry.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_dashboard)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_dashboard;
                FragmentManager.PopBackStack();
            }

            return view;
        }

        private void ObavjestenjaList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ObavjestenjeSadrzajFragment prikazObavjestenja = new ObavjestenjeSadrzajFragment();
            Bundle arg = new Bundle();
            // The adapter was built from obavjestenja.Items, so the row position indexes the same
            // list. The item travels as JSON under the "obavjestenje" key that
            // ObavjestenjeSadrzajFragment reads.
            arg.PutString("obavjestenje", JsonConvert.SerializeObject(obavjestenja.Items[e.Position]));
            prikazObavjestenja.Arguments = arg;

            // Replacing with a back stack entry lets the back button return to this list.
            FragmentManager
                .BeginTransaction()
                .Replace(Resource.Id.homeFrameLayout, prikazObavjestenja, "obavjestenjeSadrzaj")
                .AddToBackStack("obavjestenjeSadrzaj")
                .Commit();
        }

        public async Task VratiObavjestenja()
        {
            // The count segment is filled with 100, so the request path becomes
            // /edashboard/obavjestenja/100.
            ClientRequest request = new ClientRequest("/edashboard/obavjestenja/{count}", Method.GET);
            request.AddParameter("count", 100, ParameterType.UrlSegment);

            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                obavjestenja = JsonConvert.DeserializeObject<ObavjestenjeListModel>(response.Content);
                // The adapter is replaced only when parsing gives a model; otherwise the list
                // keeps whatever it showed before.
                if (obavjestenja != null)
                {
                    obavjestenjaList.Adapter = new ObavjestenjaAdapter(obavjestenja.Items);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(obavjestenjaList);
                }
            }

        }

    }
}
