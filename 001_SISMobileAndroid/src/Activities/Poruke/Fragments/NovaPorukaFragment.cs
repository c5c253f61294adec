/*
 * Lets the signed-in user search for people to message. Every change to the search box sends the
 * current text as a filter to the server and lists the matching channels with
 * NovaPorukaListAdapter. Tapping a result opens ChatFragment. A result with Id 0 has no channel
 * yet, so one is created by POST first and the server's returned channel is passed on. In both
 * cases the channel and user go to ChatFragment as JSON strings under the "kanal" and "korisnik"
 * arguments, matching how ChatFragment reads them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Adapters.Poruke;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.SistemPoruka;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.SistemPoruka;
using AlertDialog = Android.App.AlertDialog;
using Android.Support.V4.App;
using Fragment = Android.Support.V4.App.Fragment;

namespace SISMobileAndroid.Activities.Poruke.Fragments
{
    public class NovaPorukaFragment : Fragment
    {
        TokenModel korisnik;
        ListView korisniciList;
        EditText pretraga;
        ImageButton pretragaClear;
        TextView unesiKorisnikaText;
        ImageView slika;

        /// <summary>
        /// Latest search result, replaced by each VratiKorisnike response. Item clicks index into
        /// its Items by list position.
        /// </summary>
        KomunikacijskiKanaliListModel korisnici;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            string korisnikString = Arguments.GetString("korisnik");
            int toastPoruka = Resource.String.list_empty;

            // The early return leaves korisnik null.
            if (korisnikString == "null" || korisnikString == null)
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
                return;
            }

            korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikString);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.fragment_nova_poruka, container, false);

            korisniciList = view.FindViewById<ListView>(Resource.Id.korisnici_list);
            pretraga = view.FindViewById<EditText>(Resource.Id.pretraga);
            pretragaClear = view.FindViewById<ImageButton>(Resource.Id.pretraga_clear);
            unesiKorisnikaText = view.FindViewById<TextView>(Resource.Id.unesi_korisnika_text);
            slika = view.FindViewById<ImageView>(Resource.Id.slika);

            // The clear button stays hidden until text is typed; Pretraga_TextChanged toggles it
            // after that.
            pretragaClear.Visibility = ViewStates.Gone;
            pretragaClear.Click += PretragaClear_Click;
            korisniciList.ItemClick += KorisniciList_ItemClick;
            pretraga.TextChanged += Pretraga_TextChanged;

            // Initial search, using whatever text the box holds when the view is created.
            _ = VratiKorisnike();

            var title = GetText(Resource.String.poruka_new);
            ((MainActivity)Activity).SetToolbarBack(true, title);

            if (((MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_messages)
            {
                ((MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_messages;
                FragmentManager.PopBackStack();
            }

            return view;
        }

        /// <summary>
        /// Reads the box text when the call starts. Calls can overlap while the user types, and
        /// whichever response finishes last sets korisnici and the adapter.
        /// </summary>
        public async Task VratiKorisnike()
        {
            ClientRequest getKorisnici = new ClientRequest("/komunikacijskikanal/pretraga-korisnika", Method.GET);
            string searchFilter = pretraga.Text;
            getKorisnici.AddParameter("filter", searchFilter, ParameterType.QueryString);
            ClientResponse clientResponse;

            clientResponse = await getKorisnici.ExecuteAsync();

            if (clientResponse.IsOkNotEmpty())
            {
                korisnici = JsonConvert.DeserializeObject<KomunikacijskiKanaliListModel>(clientResponse.Content);
                if (korisnici != null)
                {
                    // An empty result shows the list_empty_user message. The slika view is hidden
                    // in both branches.
                    if (korisnici.Items.Count == 0)
                    {
                        unesiKorisnikaText.Visibility = ViewStates.Visible;
                        slika.Visibility = ViewStates.Gone;
                        unesiKorisnikaText.Text = Context.Resources.GetString(Resource.String.list_empty_user);
                    }
                    else
                    {
                        unesiKorisnikaText.Visibility = ViewStates.Gone;
                        slika.Visibility = ViewStates.Gone;
                    }
                    korisniciList.Adapter = new NovaPorukaListAdapter(korisnici.Items, korisnik.Vlasnik.PunoIme);
                    ListViewHelper.JustifyListViewHeightBasedOnChildren(korisniciList);
                }
                else
                {
                    // A body that deserializes to null shows the message but keeps the previous
                    // adapter and korisnici.
                    unesiKorisnikaText.Visibility = ViewStates.Visible;
                    unesiKorisnikaText.Text = Context.Resources.GetString(Resource.String.list_empty_user);
                }
            }
        }

        public async Task KreirajKanal(string korisnickoIme)
        {

            ClientRequest postKanal = new ClientRequest("/komunikacijskikanal", Method.POST);

            // The anonymous object serializes to a JSON object with one "korisnik" property
            // holding the username.
            var tijelo = new { korisnik = korisnickoIme };
            string korisnikSerialized = JsonConvert.SerializeObject(tijelo);
            postKanal.AddParameter("application/json", korisnikSerialized, ParameterType.RequestBody);
            ClientResponse clientResponse;

            clientResponse = await postKanal.ExecuteAsync();

            if (clientResponse.IsPostOk())
            {
                var kanal = JsonConvert.DeserializeObject<KomunikacijskiKanaliListModelItem>(clientResponse.Content);
                ChatFragment chatFragment = new ChatFragment();
                Bundle bundle = new Bundle();
                bundle.PutString("kanal", JsonConvert.SerializeObject(kanal));
                bundle.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                chatFragment.Arguments = bundle;
                // Replaces content_frame and adds the transaction to the back stack, so Back
                // returns to this search.
                FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, chatFragment, "chat").AddToBackStack("chat").Commit();
            }
        }

        private void PretragaClear_Click(object sender, EventArgs e)
        {
            // Setting the text raises TextChanged, which hides this button and reloads the list
            // with an empty filter.
            pretraga.Text = "";
        }

        private void Pretraga_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (pretraga.Text == "")
            {
                pretragaClear.Visibility = ViewStates.Gone;
            }
            else
            {
                pretragaClear.Visibility = ViewStates.Visible;
            }
            _ = VratiKorisnike();
        }

        private void KorisniciList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            int position = e.Position;
            // Id 0 marks a user with no existing channel. The first participant's username is used
            // to create one.
            if (korisnici.Items[position].Id == 0)
            {
                _ = KreirajKanal(korisnici.Items[position].Korisnici.FirstOrDefault().KorisnickoIme);
            }
            else
            {
                ChatFragment chatFragment = new ChatFragment();
                Bundle bundle = new Bundle();
                bundle.PutString("kanal", JsonConvert.SerializeObject(korisnici.Items[position]));
                bundle.PutString("korisnik", JsonConvert.SerializeObject(korisnik));
                chatFragment.Arguments = bundle;
                FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, chatFragment, "chat").AddToBackStack("chat").Commit();
            }
        }
    }
}
