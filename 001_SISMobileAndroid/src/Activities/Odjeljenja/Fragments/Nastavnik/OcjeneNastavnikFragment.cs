/*
 * Lists a class's students with their grades for one semester chosen by two toggle buttons.
 * VratiSveOcjene loads the grades and then starts VratiModule and VratiVrsteOcjena, which fill
 * moduliRazreda and vrsteOcjena. After each of those two loads, the toggles are synced to
 * polugodiste and the list is redrawn. PrikaziOcjene builds a UceniciOcjeneAdapter from the three
 * loaded sets, and again after the student pictures arrive. It hooks the adapter's OnUnosOcjene to
 * reload everything, so a saved grade refreshes the list. polugodiste is 0 or 1 and is kept across
 * reloads, so a refresh stays on the chosen semester.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Adapters.Nastavnik.Ocjene;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Ocjene;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik
{
    public class OcjeneNastavnikFragment : Android.Support.V4.App.Fragment
    {
        private string uloga;
        private TokenModel korisnik;
        private RazredNastavnika odjeljenje;
        private View view;
        private ListView uceniciLista;
        private ToggleButton prvoPolugodisteToggleBtn;
        private ToggleButton drugoPolugodisteToggleBtn;

        /// <summary>
        /// These three fields are filled by separate requests and are read together by
        /// PrikaziOcjene.
        /// </summary>
        private UcenikOcjeneUDnevnikuListModel ocjeneUcenika;
        private PredmetSemestraModulListModel moduliRazreda;
        private List<SifarnikModel> vrsteOcjena;
        /// <summary>
        /// 0 selects the first semester and 1 the second; the value is passed to the adapter and
        /// kept across reloads.
        /// </summary>
        private int polugodiste;
        /// <summary>
        /// This event is handed to every adapter the fragment builds.
        /// </summary>
        public event EventHandler OnUnosOcjene;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments?.GetString("uloga");
            int stringResource = Resource.String.greska_prijava;
            var korisnikJson = Arguments?.GetString("korisnik");
            // A missing argument or the literal text "null" shows a toast and leaves korisnik
            // null; setup continues.
            if (korisnikJson == null || korisnikJson == "null")
            {
                Toast.MakeText(Android.App.Application.Context, stringResource, ToastLength.Short).Show();
            }
            else
            {
                this.korisnik = Newtonsoft.Json.JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            var odjeljenjeJson = Arguments?.GetString("odjeljenje");
            // Here setup stops with odjeljenje null, while every request below reads its ids.
            if (odjeljenjeJson == null || odjeljenjeJson == "null")
            {
                Toast.MakeText(Android.App.Application.Context, stringResource, ToastLength.Short).Show();
                return;
            }
            else
            {
                this.odjeljenje = Newtonsoft.Json.JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeJson);
            }
        }

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
       Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.fragment_nastavnik_ocjene, container, false);

            prvoPolugodisteToggleBtn = view.FindViewById<ToggleButton>(Resource.Id.prvoPolugodisteToggleBtn);
            drugoPolugodisteToggleBtn = view.FindViewById<ToggleButton>(Resource.Id.drugoPolugodisteToggleBtn);

            prvoPolugodisteToggleBtn.Click += PrvoPolugodisteToggleBtn_Click;
            drugoPolugodisteToggleBtn.Click += DrugoPolugodisteToggleBtn_Click;

            uceniciLista = view.FindViewById<ListView>(Resource.Id.uceniciListaOcjene);
            // The screen starts on the first semester before any data arrives.
            prvoPolugodisteToggleBtn.Checked = true;
            drugoPolugodisteToggleBtn.Checked = false;
            polugodiste = 0;
            // The task is not awaited, so the view is returned while the list is still empty.
            var task = VratiSveOcjene();

            return view;
        }

        private void DrugoPolugodisteToggleBtn_Click(object sender, EventArgs e)
        {
            // A ToggleButton flips Checked before the Click handler runs, so false here means the
            // user tapped the already selected button. It is checked again and nothing is redrawn.
            if (drugoPolugodisteToggleBtn.Checked == false)
            {
                prvoPolugodisteToggleBtn.Checked = false;
                drugoPolugodisteToggleBtn.Checked = true;
            }
            else
            {
                // A newly selected semester unchecks the other button, stores polugodiste and
                // redraws from the data already loaded, without a new request.
                prvoPolugodisteToggleBtn.Checked = false;
                drugoPolugodisteToggleBtn.Checked = true;
                polugodiste = 1;
                PrikaziOcjene(1);
            }

        }

        /// <summary>
        /// Mirrors DrugoPolugodisteToggleBtn_Click for the first semester, with polugodiste 0.
        /// </summary>
        private void PrvoPolugodisteToggleBtn_Click(object sender, EventArgs e)
        {
            if (prvoPolugodisteToggleBtn.Checked == false)
            {
                prvoPolugodisteToggleBtn.Checked = true;
                drugoPolugodisteToggleBtn.Checked = false;
            }
            else
            {
                prvoPolugodisteToggleBtn.Checked = true;
                drugoPolugodisteToggleBtn.Checked = false;
                polugodiste = 0;
                PrikaziOcjene(0);
            }
        }

        public async Task VratiSveOcjene()
        {
            var request = new ClientRequest($"ocjeneudnevniku/", Method.GET);
            request.AddParameter("predmetSemestraId", 0, ParameterType.QueryString);
            request.AddParameter("polugodisteId", 0, ParameterType.QueryString);
            request.AddParameter("razredId", odjeljenje.Id, ParameterType.QueryString);
            request.AddParameter("predmetId", odjeljenje.PredmetId, ParameterType.QueryString);
            request.AddParameter("svrhaPredmetaId", odjeljenje.SvrhaPredmetaId, ParameterType.QueryString);
            request.AddParameter("razrednoOdjeljenje", false, ParameterType.QueryString);
            request.AddParameter("sve", true, ParameterType.QueryString);
            var response = await request.ExecuteAsync();
            // If this request fails, modules and grade types are not requested and the list stays
            // as it was.
            if (response.IsOkNotEmpty())
            {
                ocjeneUcenika = JsonConvert.DeserializeObject<UcenikOcjeneUDnevnikuListModel>(response.Content);
                // Each call runs PrikaziOcjene when it finishes, so the list is built twice. The
                // modules are awaited first, since PrikaziOcjene reads them; the grade types may
                // still be null there.
                await VratiModule();
                VratiVrsteOcjena();

            }
        }

        public async Task VratiModule()
        {
            // Uses the same route and query as VratiSveOcjene but reads the body as
            // PredmetSemestraModulListModel.
            var request = new ClientRequest($"ocjeneudnevniku/", Method.GET);
            request.AddParameter("predmetSemestraId", 0, ParameterType.QueryString);
            request.AddParameter("polugodisteId", 0, ParameterType.QueryString);
            request.AddParameter("razredId", odjeljenje.Id, ParameterType.QueryString);
            request.AddParameter("predmetId", odjeljenje.PredmetId, ParameterType.QueryString);
            request.AddParameter("svrhaPredmetaId", odjeljenje.SvrhaPredmetaId, ParameterType.QueryString);
            request.AddParameter("razrednoOdjeljenje", false, ParameterType.QueryString);
            request.AddParameter("sve", true, ParameterType.QueryString);
            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                moduliRazreda = JsonConvert.DeserializeObject<PredmetSemestraModulListModel>(response.Content);
                // Re-checks the toggles from polugodiste so they match the semester being redrawn
                // after a reload.
                if (polugodiste == 0)
                {
                    prvoPolugodisteToggleBtn.Checked = true;
                    drugoPolugodisteToggleBtn.Checked = false;
                }
                else
                {
                    prvoPolugodisteToggleBtn.Checked = false;
                    drugoPolugodisteToggleBtn.Checked = true;
                }
                PrikaziOcjene(polugodiste);

            }
        }
          public async Task VratiVrsteOcjena()
        {
            var request = new ClientRequest($"sifarnik/", Method.GET);
            // The sifarnik parameter names which code list the "sifarnik/" route returns.
            request.AddParameter("sifarnik", "VrstaOcjeneUDnevniku", ParameterType.QueryString);
            var response = await request.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                vrsteOcjena = JsonConvert.DeserializeObject<List<SifarnikModel>>(response.Content);
                // Same toggle sync as in VratiModule, so whichever of the two loads finishes last
                // leaves the buttons matching polugodiste.
                if (polugodiste == 0)
                {
                    prvoPolugodisteToggleBtn.Checked = true;
                    drugoPolugodisteToggleBtn.Checked = false;
                }
                else
                {
                    prvoPolugodisteToggleBtn.Checked = false;
                    drugoPolugodisteToggleBtn.Checked = true;
                }
                PrikaziOcjene(polugodiste);
            }
        }

        /// <summary>
        /// Needs ocjeneUcenika, moduliRazreda and vrsteOcjena to be loaded. The first two are
        /// dereferenced directly and throw while still null.
        /// </summary>
        public async Task PrikaziOcjene(int polugodiste)
        {

            // An adapter is set before the pictures load, so students appear at once.
            uceniciLista.Adapter = new UceniciOcjeneAdapter(ocjeneUcenika.Items, polugodiste, vrsteOcjena, odjeljenje, OnUnosOcjene, moduliRazreda.ModuliPredmetSemestra);

            var adapter = (UceniciOcjeneAdapter)uceniciLista.Adapter;
     
            // Pictures are fetched one student at a time, in list order. Slika is set on the
            // shared item objects, so the adapter built afterwards shows them.
            for(int i = 0; i < ocjeneUcenika.Items.Count; i++)
            {
                if (ocjeneUcenika.Items[i].SlikaId != null)
                {
                    var avatarImage = new AvatarImage();
                    var bitmap = await avatarImage.GetProfileImage(ocjeneUcenika.Items[i].SlikaId.Value);
                    // A null bitmap leaves Slika unset, and that student shows no picture.
                    if (bitmap != null)
                    {
                        ocjeneUcenika.Items[i].Slika = avatarImage.CreateRoundedBitmap(bitmap);
                    }
                }
            }

            // The adapter is rebuilt with the same items, which now carry their rounded pictures.
            uceniciLista.Adapter = adapter = new UceniciOcjeneAdapter(ocjeneUcenika.Items, polugodiste, vrsteOcjena, odjeljenje, OnUnosOcjene, moduliRazreda.ModuliPredmetSemestra);
            // Subscribes to the adapter the list now shows, so a saved grade reloads the list
            // from the server.
            adapter.OnUnosOcjene += delegate
            {
                Task.Delay(2000);
                VratiSveOcjene();
            };


            // Runs after the final adapter is set, so it works with the rows that stay on screen.
            ListViewHelper.JustifyListViewHeightBasedOnChildren(uceniciLista);
        }
    }
}
