/*
 * Lists the pupils enrolled in one class, with their profile pictures and conduct options.
 * OnCreate reads the role, user and class from the arguments. UcitajUcenike fetches the pupils and
 * then the conduct types before handing both to PrikaziUcenike. PrikaziUcenike shows the list
 * straight away, then fetches each avatar in turn and rebuilds the adapter with the pictures
 * filled in. A conduct change reported by the adapter reruns this whole chain.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Adapters.Ucenici;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response.Ucenici;
using SISMobileAndroid.Models.Response.Ucenici.Razrednik;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik
{
    public class UceniciFragment : Fragment
    {
        string uloga;
        TokenModel korisnik;
        RazredNastavnika odjeljenje;
        View view;
        ListView listaUcenika;
        UcenikListModel ucenici;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The null-conditional lets a missing Arguments bundle read as a null string, which
            // then takes the error-toast path.
            uloga = Arguments?.GetString("uloga");
            //Korisnik
            var poruka = Resource.String.greska;
            var korisnikJson = Arguments?.GetString("korisnik");
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, poruka, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            //Odjeljenje
            var odjeljenjeJson = Arguments?.GetString("odjeljenje");
            if (odjeljenjeJson == "null" || odjeljenjeJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, poruka, ToastLength.Short).Show();
                return;
            }
            odjeljenje = JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeJson);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.fragment_ucenici, container, false);
            listaUcenika = view.FindViewById<ListView>(Resource.Id.listaucenika_listView);
            // Started without awaiting, so the empty list is returned at once and filled when the
            // responses arrive.
            var ucitajUcenike = UcitajUcenike();
            return view;
        }
        public async Task UcitajUcenike()
        {
            string uri = string.Format(@"ednevnik/ucenici/razred/{0}/upisaniucenici", odjeljenje.Id);
            ClientRequest request = new ClientRequest(uri, RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            // If the pupils request fails, the conduct types are not fetched and the list stays
            // empty.
            if (response.IsOkNotEmpty())
            {
                ucenici = JsonConvert.DeserializeObject<UcenikListModel>(response.Content);
                // vrsteVladanja is null when its own request fails, and the pupils are still
                // shown.
                var vrsteVladanja = await UcitajVrsteVladanja();
                // Not awaited: PrikaziUcenike returns to this method at its first avatar await,
                // and the rest of it runs as each image arrives.
                PrikaziUcenike(vrsteVladanja);
            }
        }
        public async Task<VrstaVladanjaListModel> UcitajVrsteVladanja()
        {
            string uri = string.Format(@"skole/vrste-vladanja/razred/{0}", odjeljenje.Id);
            ClientRequest request = new ClientRequest(uri, RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<VrstaVladanjaListModel>(response.Content);
            }
            return null;
        }
        public async Task PrikaziUcenike(VrstaVladanjaListModel vrsteVladanja)
        {
            // Setting the adapter before the image loop shows the names at once, without waiting
            // for the pictures.
            listaUcenika.Adapter = new UceniciAdapter(ucenici.Items, odjeljenje, vrsteVladanja);
            //avatar
            for (int i = 0; i < ucenici.Items.Count; i++)
            {
                //Pozicija adaptera
                ucenici.Items[i].Pozicija = i;
                //Slika
                if (ucenici.Items[i].SlikaId != null)
                {
                    AvatarImage avatarImage = new AvatarImage();
                    // The cast is safe from a null SlikaId only because of the check just above;
                    // the images are fetched one at a time, each awaited.
                    Bitmap bitmap = await avatarImage.GetProfileImage((int)ucenici.Items[i].SlikaId);
                    if (bitmap != null)
                    {
                        // A null bitmap leaves Slika as it was, so that pupil has no rounded
                        // picture.
                        ucenici.Items[i].Slika = avatarImage.CreateRoundedBitmap(bitmap);
                    }
                }
            }
            // A new adapter over the same Items is needed so the list picks up the Slika values
            // set in the loop.
            listaUcenika.Adapter = new UceniciAdapter(ucenici.Items, odjeljenje, vrsteVladanja);
            var adapter = (UceniciAdapter)listaUcenika.Adapter;
            adapter.OnIzmjenaVladanja += delegate (object sender, EventArgs e)
            {
                // Reloading refetches the pupils, conduct types and every avatar, and creates
                // fresh adapters.
                var ucitajUcenike = UcitajUcenike();
            };
        }
    }
}
