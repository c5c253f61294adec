/*
 * Shows the user's message channels with a live name search and links to new-message and chat
 * screens. It also clears message notifications. OnCreate reads the user token, marks the
 * notification whose id came in the launching intent as seen, removes that notification from the
 * tray, and starts VratiNotifikacije. VratiNotifikacije marks every unopened new-message
 * notification as seen and asks MainActivity to refresh its notification state. OnCreateView wires
 * the views and starts VratiPoruke, which stores the full channel list that both the initial
 * display and the search filter start from. prikazanePoruke always mirrors the adapter's list so
 * that tapped positions map to the right channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Adapters.Poruke;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request;
using SISMobileAndroid.Models.Response.Notifikacije;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.SistemPoruka;

namespace SISMobileAndroid.Activities.Poruke.Fragments
{
    public class PorukeFragment : Android.Support.V4.App.Fragment
    {
        // data
        TokenModel korisnik;

        // layout
        SwipeRefreshLayout swipeRefreshLayout;
        ListView porukeList;
        TextView nemaPoruka;

        EditText pretraga;
        ImageButton novaPorukaBtn;
        ImageButton pretragaClear;

        /// <summary>
        /// The unfiltered server result; each search filters from this, never from the previous
        /// filter result.
        /// </summary>
        KomunikacijskiKanaliListModel poruke;
        /// <summary>
        /// Set whenever an adapter is bound, so PorukeList_ItemClick can index it by row position.
        /// </summary>
        List<KomunikacijskiKanaliListModelItem> prikazanePoruke;
        public int notifId;
        NotifikacijeListModel notifikacije;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // provjera podataka
            string korisnikData = Arguments.GetString("korisnik");
            int toastPoruka = Resource.String.ToastGreska;
            if (korisnikData == "null" || korisnikData == null)
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikData);

            // The "id" extra is present when the activity was opened from a notification.
            // Convert.ToInt32 throws a FormatException if it is not numeric.
            string data = Activity.Intent.Extras.GetString("id");
            if (data != null)
            {
                notifId = Convert.ToInt32(data);
                PostaviSeen(notifId);
                var manager = new NotificationHandler();
                manager.Cancel(notifId);
            }

            // Not awaited; it runs alongside view creation.
            VratiNotifikacije();
        }

        public async Task VratiNotifikacije()
        {
            ClientRequest clientRequest = new ClientRequest("/notifikacije/", Method.GET);
            clientRequest.AddParameter("count", 100, ParameterType.QueryString);
            var response = await clientRequest.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                notifikacije = JsonConvert.DeserializeObject<NotifikacijeListModel>(response.Content);

                // Only entries with Otvorena false are handled. Of those, only entries whose text
                // equals the fixed message string are marked seen.
                if (notifikacije.Neotvorenih > 0)
                    foreach (var item in notifikacije.Items)
                    {
                        if (!item.Otvorena)
                        {
                            if (item.Poruka == "Dobili ste novu poruku")
                            {
                                await PostaviSeen(item.NotifikacijaId);
                            }
                            // Posted once per unopened item, so three unopened notifications
                            // trigger three refreshes in MainActivity.
                            Activity.RunOnUiThread(() =>
                            {
                                ((MainActivity)Activity).VratiNotifikacije();
                            });
                        }
                    }
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.poruke_layout, container, false);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.color1, Resource.Color.color2, Resource.Color.primarna, Resource.Color.color3);
            // Detaching and reattaching recreates the view, which calls VratiPoruke again and
            // clears any search text.
            swipeRefreshLayout.Refresh += (sender, e) =>
            {
                var transaction = FragmentManager.BeginTransaction();
                transaction.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };

            porukeList = view.FindViewById<ListView>(Resource.Id.Poruke);
            nemaPoruka = view.FindViewById<TextView>(Resource.Id.NemaPoruka);

            pretraga = view.FindViewById<EditText>(Resource.Id.pretraga);
            novaPorukaBtn = view.FindViewById<ImageButton>(Resource.Id.novaPoruka);
            pretragaClear = view.FindViewById<ImageButton>(Resource.Id.pretragaClear);
            novaPorukaBtn.Click += NovaPorukaBtn_Click;
            pretragaClear.Click += PretragaClear_Click;

            // Search stays hidden until VratiPoruke has a result; the clear button appears only
            // while text is entered.
            pretragaClear.Visibility = ViewStates.Gone;
            pretraga.Visibility = ViewStates.Gone;
            pretraga.TextChanged += Pretraga_TextChanged;

            porukeList.ItemClick += PorukeList_ItemClick;

            VratiPoruke();

            // toolbar
            string title = GetText(Resource.String.Poruke);
            ((MainActivity)Activity).SetToolbarBack(false, title);
            Activity.SetTitle(Resource.String.Poruke);
            // Keeps the bottom navigation on the messages item when this screen is reached another
            // way, and pops the top back-stack entry.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_messages)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_messages;
                FragmentManager.PopBackStack();
            }

            return view;
        }

        /// <summary>
        /// Sends a PUT whose JSON body carries the notification id. Only on a successful response
        /// does it ask MainActivity, on the UI thread, to reload notifications.
        /// </summary>
        public async Task PostaviSeen(int notifId)
        {
            // otvaranje notifikacije
            ClientRequest clientRequest = new ClientRequest("/notifikacije/otvori", Method.PUT);
            var tijelo = new OtvoriNotifikacijuRequestModel() { NotifikacijaId = notifId };
            clientRequest.AddParameter("application/json", JsonConvert.SerializeObject(tijelo), ParameterType.RequestBody);
            var response = await clientRequest.ExecuteAsync();

            if (response.IsPostOk())
            {
                Activity.RunOnUiThread(() =>
                {
                    ((MainActivity)Activity).VratiNotifikacije();
                });
            }
        }

        public async Task VratiPoruke()
        {
            ClientRequest clientRequest = new ClientRequest("/komunikacijskikanal", Method.GET);
            var response = await clientRequest.ExecuteAsync();

            // On a failed or empty response the list, the empty-state text and the hidden search
            // field are left unchanged.
            if (response.IsOkNotEmpty())
            {
                poruke = JsonConvert.DeserializeObject<KomunikacijskiKanaliListModel>(response.Content);
                if (poruke != null)
                {
                    nemaPoruka.Visibility = ViewStates.Gone;
                    pretraga.Visibility = ViewStates.Visible;
                    prikazanePoruke = poruke.Items;
                    // The owner's username is passed to the adapter and also used by the search
                    // filter to skip the user themself among a channel's participants.
                    PorukeListAdapter adapter = new PorukeListAdapter(poruke.Items, korisnik.Vlasnik.KorisnickoIme);
                    porukeList.Adapter = adapter;

                    ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
                }
            }
        }

        private void PretragaClear_Click(object sender, EventArgs e)
        {
            pretraga.Text = "";
        }

        private void NovaPorukaBtn_Click(object sender, EventArgs e)
        {
            NovaPorukaFragment fragment = new NovaPorukaFragment();
            Bundle arguments = new Bundle();
            arguments.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            fragment.Arguments = arguments;

            FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, "novaPoruka")
                .AddToBackStack("novaPoruka").Commit();
        }

        private void Pretraga_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Search is case-insensitive: both the typed text and each name are lowercased. For
            // example, "Ana" becomes "ana" and matches "Ana Horvat".
            var pretragaText = pretraga.Text.ToLower();
            if (pretragaText == "")
                pretragaClear.Visibility = ViewStates.Gone;
            else
                pretragaClear.Visibility = ViewStates.Visible;
            if (poruke != null)
            {
                // A channel is kept if any participant other than the owner has a matching name.
                // Empty text matches every such channel, so clearing the field restores all
                // channels with at least one other participant.
                var filter = poruke.Items.Where(kanal => kanal.Korisnici.Any(x => x.KorisnickoIme != korisnik.Vlasnik.KorisnickoIme && x.ImePrezime.ToLower().Contains(pretragaText))).ToList();
                prikazanePoruke = filter;
                PorukeListAdapter adapter = new PorukeListAdapter(filter, korisnik.Vlasnik.KorisnickoIme);
                porukeList.Adapter = adapter;
                ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
            }
        }

        /// <summary>
        /// Passes the tapped channel and the user to ChatFragment, and adds the transaction to the
        /// back stack so Back returns to the list.
        /// </summary>
        void PorukeList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ChatFragment fragment = new ChatFragment();
            Bundle arguments = new Bundle();
            arguments.PutString("kanal", JsonConvert.SerializeObject(prikazanePoruke[e.Position]));
            arguments.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
            fragment.Arguments = arguments;

            FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment, "chat")
                .AddToBackStack("chat").Commit();
        }
    }
}
