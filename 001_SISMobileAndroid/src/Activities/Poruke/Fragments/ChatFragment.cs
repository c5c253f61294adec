/*
 * Shows a one-to-one conversation. It reads the signed-in user and the channel from the fragment
 * arguments as JSON, fetches the channel's messages over REST, fetches the other participant's
 * profile picture and subscribes to a SignalR hub for live messages. Every update (a page load,
 * the picture arriving, a received message, a sent message) rebuilds a ChatListAdapter from the
 * shared poruke.Items list, the user's full name and slikaBitmap, then resizes the list. Older
 * messages load by raising count by 20 and requesting page 1 again with the larger size when the
 * user scrolls near the top. The live subscription is kept in prijemPoruke and disposed in
 * OnDestroyView.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Adapters.Poruke.Chat;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.SistemPoruka;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.SistemPoruka;
using SISMobileAndroid.SignalR;
using AlertDialog = Android.App.AlertDialog;
using Fragment = Android.Support.V4.App.Fragment;
using KeyEventArgs = Android.Views.KeyEventArgs;

namespace SISMobileAndroid.Activities.Poruke.Fragments
{
    public class ChatFragment : Fragment
    {
        /// <summary>
        /// Signed-in user, deserialized from the "korisnik" argument. Its Vlasnik.KorisnickoIme
        /// picks out the other participant, and its Vlasnik.PunoIme is passed to every adapter.
        /// </summary>
        TokenModel korisnik;
        KomunikacijskiKanaliListModelItem kanal;
        string korisnikIme;
        string prijateljIme;
        string prijateljKorisnickoIme;
        /// <summary>
        /// Rounded avatar of the other participant. It stays null until VratiIdSlike finishes, so
        /// adapters built earlier receive null.
        /// </summary>
        Bitmap slikaBitmap;

        ListView porukeList;
        EditText pisi;
        ImageButton posaljiBtn;

        /// <summary>
        /// Number of newest messages requested. It starts at 20 and grows by 20 with each load
        /// triggered by scrolling up.
        /// </summary>
        int count;
        /// <summary>
        /// Latest response from VratiPoruke. Its Items list also gets sent and received messages
        /// appended until the next load replaces it.
        /// </summary>
        PorukaListModel poruke;
        /// <summary>
        /// Handle returned by connection.On. Disposing it unregisters this view's handler.
        /// </summary>
        IDisposable prijemPoruke;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            string korisnikString = Arguments.GetString("korisnik");
            int toastPoruka = Resource.String.list_empty;

            // Both null and the literal "null" are rejected, because JsonConvert.SerializeObject
            // writes a null object as the string "null".
            if (korisnikString != "null" && korisnikString != null)
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikString);
                korisnikIme = korisnik.Vlasnik.PunoIme;
            }
            else
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
            }

            string kanalString = Arguments.GetString("kanal");

            if (kanalString != "null" && kanalString != null)
            {
                kanal = JsonConvert.DeserializeObject<KomunikacijskiKanaliListModelItem>(kanalString);
                // The friend is the first participant whose username differs from the signed-in
                // user's. In a channel of users a and b, opened by a, this yields b. With no such
                // participant, FirstOrDefault gives null.
                prijateljIme = kanal.Korisnici.Where(x => x.KorisnickoIme != korisnik.Vlasnik.KorisnickoIme).Select(x => x.ImePrezime).FirstOrDefault();
                prijateljKorisnickoIme = kanal.Korisnici.Where(x => x.KorisnickoIme != korisnik.Vlasnik.KorisnickoIme).Select(x => x.KorisnickoIme).FirstOrDefault();
            }
            else
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
            }

            count = 20;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.fragment_chat, container, false);

            porukeList = view.FindViewById<ListView>(Resource.Id.poruke_list);
            pisi = view.FindViewById<EditText>(Resource.Id.pisi);
            posaljiBtn = view.FindViewById<ImageButton>(Resource.Id.posalji_btn);

            posaljiBtn.Click += PosaljiBtn_Click;
            porukeList.ScrollStateChanged += PorukeList_ScrollStateChanged;
            pisi.FocusChange += Pisi_FocusChange;

            // The three tasks start without being awaited, so they run concurrently and can finish
            // in any order. Each one that changes the list rebuilds the adapter itself.
            _ = VratiPoruke();
            _ = VratiIdSlike();
            _ = ConnectToSignalR();

            ((MainActivity)Activity).SetToolbarBack(true, prijateljIme);

            // If the bottom navigation is not on the messages item, it is switched there and the
            // back stack is popped once.
            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_messages)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_messages;
                FragmentManager.PopBackStack();
            }

            return view;
        }

        private void PorukeList_ScrollStateChanged(object sender, AbsListView.ScrollStateChangedEventArgs e)
        {
            // More messages load only while the list is touch-scrolled or has come to rest, the
            // first visible row is one of positions 0–3, and fewer than Total messages were
            // requested. With Total 45, count goes 20 → 40 → 60, and then 60 < 45 fails, so
            // loading stops.
            if (e.ScrollState == ScrollState.TouchScroll || e.ScrollState == ScrollState.Idle)
            {
                if (poruke != null && porukeList.FirstVisiblePosition < 4 && count < poruke.Total)
                {
                    count = count + 20;
                    _ = VratiPoruke();
                }
            }
        }

        private void Pisi_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            // The bottom navigation is hidden while the text box has focus and shown again when
            // focus leaves it.
            if (e.HasFocus)
            {
                ((MainActivity)Activity).SetBottomNavigationVisibility(false);
            }
            else
            {
                ((MainActivity)Activity).SetBottomNavigationVisibility(true);
            }
        }

        private void PosaljiBtn_Click(object sender, EventArgs e)
        {
            _ = PosaljiPoruku();
        }

        /// <summary>
        /// Asks the server for the picture id of prijateljKorisnickoIme. If one exists, it
        /// downloads the image, rounds it, stores it in slikaBitmap and rebuilds the list so the
        /// existing rows pick it up.
        /// </summary>
        public async Task VratiIdSlike()
        {
            ClientRequest getIdSlike = new ClientRequest("/korisnici/slika-korisnika", Method.GET);
            getIdSlike.AddParameter("korisnickoIme", prijateljKorisnickoIme, ParameterType.QueryString);
            ClientResponse clientResponse;

            clientResponse = await getIdSlike.ExecuteAsync();

            if (clientResponse.IsOkNotEmpty())
            {
                var rezultat = JsonConvert.DeserializeObject<SlikaIdModel>(clientResponse.Content);
                if (rezultat != null)
                {
                    // A null SlikaId means there is no picture, and slikaBitmap then stays null.
                    if (rezultat.SlikaId != null)
                    {
                        AvatarImage avatarImage = new AvatarImage();
                        Bitmap image = await avatarImage.GetProfileImage(rezultat.SlikaId.Value);
                        slikaBitmap = avatarImage.CreateRoundedBitmap(image);

                        porukeList.Adapter = new ChatListAdapter(poruke.Items, korisnik.Vlasnik.PunoIme, slikaBitmap);
                        ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
                    }
                }
            }
        }

        public async Task ConnectToSignalR()
        {
            // The shared static connection is reused when it is Connected. Otherwise it is
            // replaced with one built from ClientRequest.Token, and Connect is awaited before the
            // handler is registered.
            if (ClientRequest.signalRConnection.connection.State != Microsoft.AspNetCore.SignalR.Client.HubConnectionState.Connected)
            {
                ClientRequest.signalRConnection = new SignalRConnection(ClientRequest.Token);
                await ClientRequest.signalRConnection.Connect();
            }

            // A handler is registered every time this view is created, and removed when the view
            // is destroyed. Incoming messages are filtered by channel, so only messages for the
            // open conversation are appended, once its messages have loaded.
            prijemPoruke = ClientRequest.signalRConnection.connection.On<PorukaListModelItem>("receiveChatMessage", (message) =>
            {
                // The hub callback does not run on the UI thread, so list changes are moved onto
                // it.
                Activity.RunOnUiThread(() =>
                {
                    if (poruke != null && message.KomunikacijskiKanalId == kanal.Id)
                    {
                        poruke.Items.Add(message);
                        porukeList.Adapter = new ChatListAdapter(poruke.Items, korisnik.Vlasnik.PunoIme, slikaBitmap);
                        ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
                    }
                });
            });
        }

        public override void OnDestroyView()
        {
            // Null-conditional because the view can be destroyed before ConnectToSignalR reaches
            // registration.
            prijemPoruke?.Dispose();
            base.OnDestroyView();
        }

        /// <summary>
        /// Always requests page 1 with size count. Each load therefore replaces poruke with the
        /// newest count messages instead of appending an older page.
        /// </summary>
        public async Task VratiPoruke()
        {
            ClientRequest getPoruke = new ClientRequest("/poruka", Method.GET);
            getPoruke.AddParameter("komunikacijskiKanalId", kanal.Id, ParameterType.QueryString);
            getPoruke.AddParameter("page", 1, ParameterType.QueryString);
            getPoruke.AddParameter("count", count, ParameterType.QueryString);
            ClientResponse clientResponse;

            clientResponse = await getPoruke.ExecuteAsync();

            if (clientResponse.IsOkNotEmpty())
            {
                poruke = JsonConvert.DeserializeObject<PorukaListModel>(clientResponse.Content);
                if (poruke != null)
                {
                    porukeList.Adapter = new ChatListAdapter(poruke.Items, korisnik.Vlasnik.PunoIme, slikaBitmap);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
                    // After a scroll-up load, the selection moves past the newly added rows so the
                    // previously top message stays in view. With count 40 and Total 100, 20 rows
                    // are new, so the selection is 21. When count exceeds Total, only Total % 20
                    // rows are new: with count 60 and Total 45 that is 5, so the selection is 6.
                    if (count > 20)
                    {
                        int pozicija = 21;
                        if (count > poruke.Total)
                        {
                            pozicija = (poruke.Total % 20) + 1;
                        }
                        porukeList.SetSelection(pozicija);
                    }
                }
            }
        }

        public async Task PosaljiPoruku()
        {
            // Empty text is ignored. Whitespace-only text is still sent.
            if (pisi.Text != "")
            {
                ClientRequest postPoruka = new ClientRequest("/poruka", Method.POST);
                KreirajPorukaRequestModel poruka = new KreirajPorukaRequestModel() { KomunikacijskiKanalId = kanal.Id, Sadrzaj = pisi.Text };
                string sPoruka = JsonConvert.SerializeObject(poruka);
                // With RestSharp's RequestBody type, the parameter name gives the body's content
                // type.
                postPoruka.AddParameter("application/json", sPoruka, ParameterType.RequestBody);
                ClientResponse clientResponse;

                clientResponse = await postPoruka.ExecuteAsync();

                // On success the box is cleared and the created message returned by the server is
                // appended locally.
                if (clientResponse.IsPostOk())
                {
                    pisi.Text = "";
                    var porukaVracena = JsonConvert.DeserializeObject<PorukaListModelItem>(clientResponse.Content);
                    poruke.Items.Add(porukaVracena);
                    porukeList.Adapter = new ChatListAdapter(poruke.Items, korisnik.Vlasnik.PunoIme, slikaBitmap);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(porukeList);
                }
            }
        }
    }
}
