/*
 * Shows one lesson at a time for the class passed in the fragment arguments and lets the user
 * record which units were taught in it. OnCreate deserializes the user and class from the
 * arguments, and OnCreateView starts VratiSveCasove with casId 0. VratiSveCasove fetches a single
 * CasModelMobile into odabraniCas. PrikaziCas then fills the header and arrows and, for an
 * unrealized lesson, builds one RealizacijaCasaView per track, feeding each its NastavneCjeline.
 * The arrows reload by PrethodniCasId or SljedeciCasId. The submit button posts the panels'
 * selections and then reloads the same lesson. odabraniCas and listaRealizacijaCasaView are shared
 * by these paths, and odjeljenje must be set before any request.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Odjeljenja.Components;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.Casovi;
using SISMobileAndroid.Models.Response.Casovi;
using SISMobileAndroid.Models.Response.MetodskeJedinice;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik
{
    public class CasoviFragment : Android.Support.V4.App.Fragment
    {
        private string uloga;
        private TokenModel korisnik;
        private RazredNastavnika odjeljenje;
        private View view;

        private LinearLayout loader;

        private TextView redniBrojCasa;
        private TextView nastavniDan;
        public TextView datumCasa;
        private TextView vrijemeCasa;
        
        private LinearLayout realizovanSlika;
        private LinearLayout realizacijaCasaLayout;
        private ImageButton lijevoBtn;
        private ImageButton desnoBtn;
        private Button odrziCasBtn;
        /// <summary>
        /// Holds the panels currently inside realizacijaCasaLayout, in the order they were added;
        /// OdrziCasBtn_Click checks them and KreirajRealizacijuCasa reads their selections.
        /// </summary>
        private List<RealizacijaCasaView> listaRealizacijaCasaView;
        /// <summary>
        /// The lesson on screen. It is replaced only by a successful load, and the arrows, the
        /// panels' reload handlers and the submit path read its ids.
        /// </summary>
        private CasModelMobile odabraniCas;
        /// <summary>
        /// KreirajRealizacijuCasa invokes this directly after a successful POST, so a handler must
        /// be attached before a lesson is submitted.
        /// </summary>
        public event EventHandler OnCasRealizovan;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments?.GetString("uloga");
            int stringResource = Resource.String.greska_prijava;
            var korisnikJson = Arguments?.GetString("korisnik");
            // A missing argument or the literal text "null" (what JsonConvert produces for a null
            // object) shows a toast and leaves korisnik null; setup still continues.
            if (korisnikJson == null || korisnikJson == "null")
            {
                Toast.MakeText(Android.App.Application.Context, stringResource, ToastLength.Short).Show();
            }
            else
            {
                this.korisnik = Newtonsoft.Json.JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            var odjeljenjeJson = Arguments?.GetString("odjeljenje");
            // Here setup stops and odjeljenje stays null, yet every request in the fragment reads
            // odjeljenje's ids, so the arguments are expected to carry it.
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
            view = inflater.Inflate(Resource.Layout.fragment_nastavnik_casovi, container, false);
            redniBrojCasa = view.FindViewById<TextView>(Resource.Id.aktivniCasRedniBrojTxt);
            nastavniDan = view.FindViewById<TextView>(Resource.Id.aktivniCasNastavniDanTxt);
            datumCasa = view.FindViewById<TextView>(Resource.Id.aktivniCasDatumTxt);
            vrijemeCasa = view.FindViewById<TextView>(Resource.Id.aktivniCasVrijemeTxt);
            realizovanSlika = view.FindViewById<LinearLayout>(Resource.Id.casRealizovanLayout);
            realizacijaCasaLayout = view.FindViewById<LinearLayout>(Resource.Id.realizacijaCasaLayout);
            listaRealizacijaCasaView = new List<RealizacijaCasaView>();

            loader = view.FindViewById<LinearLayout>(Resource.Id.casoviFragmentLoader);
            lijevoBtn = view.FindViewById<ImageButton>(Resource.Id.lijeviCasBtn);
            desnoBtn = view.FindViewById<ImageButton>(Resource.Id.desniCasBtn);
            lijevoBtn.Click += LijevoBtn_Click;
            desnoBtn.Click += DesnoBtn_Click;
            odrziCasBtn = view.FindViewById<Button>(Resource.Id.odrziCasBtn);
            odrziCasBtn.Click += OdrziCasBtn_Click;

            // The task is not awaited, so the view is returned at once and the loader covers it
            // until the first lesson is shown.
            var vratiSveCasove = VratiSveCasove(0);
            return view;
        }

        private void OdrziCasBtn_Click(object sender, EventArgs e)
        {

            // One panel without a selected unit blocks the whole submit. For example, with two
            // panels holding 2 and 0 selections the flag ends true, a toast is shown and no
            // request is sent.
            bool nemaMjeruOdabranih = false;
            foreach (var realizacija in listaRealizacijaCasaView)
            {
                if (realizacija.OdabraneMetodskeJedinice.Count == 0) nemaMjeruOdabranih = true;
            }

            if (nemaMjeruOdabranih) Toast.MakeText(this.Context, GetString(Resource.String.ne_postoji_mjera_realizaciji), ToastLength.Short).Show();
            else
            {
                // The click handler returns immediately; the loader and the toasts in
                // KreirajRealizacijuCasa report the outcome.
                _ = KreirajRealizacijuCasa();
            }
        }

        private  void LijevoBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The id is read before the async call starts, so a null odabraniCas throws here
                // synchronously and is caught. Failures inside VratiSveCasove land in the returned
                // task and never reach the catch.
                var vratiSveCasove = VratiSveCasove(odabraniCas.PrethodniCasId.GetValueOrDefault());
            }
            catch (Exception)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this.Context);
                alert.SetTitle("Upozorenje!");
                alert.SetMessage("Nisu uneseni časovi");
                AlertDialog dialog = alert.Create();
                dialog.Show();
            }
        }

        private  void DesnoBtn_Click(object sender, EventArgs e)
        {
            try
            {
                var vratiSveCasove = VratiSveCasove(odabraniCas.SljedeciCasId.GetValueOrDefault());
            }
            catch (Exception)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this.Context);
                alert.SetTitle("Upozorenje!");
                alert.SetMessage("Nisu uneseni časovi");
                AlertDialog dialog = alert.Create();
                dialog.Show();
            }
        }

        public async Task VratiSveCasove(int casId)
        {
            // BringToFront puts the loader above the panels added later by PrikaziCas.
            loader.Visibility = ViewStates.Visible;
            loader.BringToFront();
            var request = new ClientRequest($"cas/vrati-jedan-mobilna", Method.GET);

            request.AddParameter("razredId", odjeljenje.Id, ParameterType.QueryString);
            request.AddParameter("grupaId", odjeljenje.GrupaId, ParameterType.QueryString);
            request.AddParameter("predmetId", odjeljenje.PredmetId, ParameterType.QueryString);
            request.AddParameter("svrhaPredmetaId", odjeljenje.SvrhaPredmetaId, ParameterType.QueryString);
            // The quoted slashes are literal, so the separators stay "/" whatever the culture. The
            // format is month/day/year with 24-hour time.
            request.AddParameter("datumRequesta", DateTime.Now.ToString("MM'/'dd'/'yyyy HH:mm:ss"), ParameterType.QueryString);
            request.AddParameter("casId", casId, ParameterType.QueryString);
            request.AddParameter("sve", true, ParameterType.QueryString);
            request.AddParameter("osobaId", null, ParameterType.QueryString);
            // Page 1 with count 1 matches the body being read as a single CasModelMobile.
            request.AddParameter("page", 1, ParameterType.QueryString);
            request.AddParameter("count", 1, ParameterType.QueryString);
            var response = await request.ExecuteAsync();
            // On a failed or empty response, odabraniCas and the screen keep the previous lesson.
            if (response.IsOkNotEmpty())
            {
                odabraniCas = JsonConvert.DeserializeObject<CasModelMobile> (response.Content);
                // Awaited, so the loader stays until the track panels have loaded their topics.
                await PrikaziCas();
            }
            // This runs on both branches, so the loader is hidden whether or not a lesson arrived.
            loader.Visibility = ViewStates.Gone;
        }

        public async Task PrikaziCas()
        {     
               if(odabraniCas != null)
            {
                redniBrojCasa.Text = GetString(Resource.String.cas_godine) + " " + odabraniCas.CasGodine.ToString();
                nastavniDan.Text = GetString(Resource.String.cas_nastavni_dan) + " " + odabraniCas.RedniBrojNastavnogDana.ToString();
                datumCasa.Text = odabraniCas.Datum.ToString("dd.MM.yyyy");
                vrijemeCasa.Text = odabraniCas.VrijemeOd + " - " + odabraniCas.VrijemeDo; 
                // Invisible keeps the arrow's space in the layout, unlike Gone; a missing
                // neighbour id hides that arrow, so its click only occurs when the id exists.
                if(odabraniCas.PrethodniCasId == null)
                {
                    lijevoBtn.Visibility = ViewStates.Invisible;
                }
                else
                {
                    lijevoBtn.Visibility = ViewStates.Visible;
                }
                if (odabraniCas.SljedeciCasId == null)
                {
                    desnoBtn.Visibility = ViewStates.Invisible;
                }
                else
                {
                    desnoBtn.Visibility = ViewStates.Visible;
                }

                // A realized lesson shows the marker and hides both the submit button and the
                // panels, so it cannot be submitted again from this screen.
                if(odabraniCas.Realizovano == true)
                {
                    realizovanSlika.Visibility = ViewStates.Visible;
                    odrziCasBtn.Visibility = ViewStates.Gone;
                    realizacijaCasaLayout.Visibility = ViewStates.Gone;
                }
                else
                {
                    realizovanSlika.Visibility = ViewStates.Gone;
                    odrziCasBtn.Visibility = ViewStates.Visible;
                    realizacijaCasaLayout.Visibility = ViewStates.Visible;
                    // The list and the layout are cleared together, so panels from the previously
                    // shown lesson are neither displayed nor validated nor submitted.
                    listaRealizacijaCasaView = new List<RealizacijaCasaView>();
                    realizacijaCasaLayout.RemoveAllViews();
                    // Count() comes from LINQ and needs Smjerovi to be non-null.
                    if(odabraniCas.Smjerovi.Count() != 0)
                    {
                        foreach (var smjer in odabraniCas.Smjerovi)
                        {
                            RealizacijaCasaView realizCasaView = new RealizacijaCasaView(Context);
                            if (realizCasaView.Smjer != null) realizCasaView.Smjer = smjer;
                            realizCasaView.Smjer = smjer;
                            // The handler reads odabraniCas.Id when it fires and reloads that
                            // lesson, which rebuilds every panel from fresh data.
                            realizCasaView.OnDodajMetodskuJedinicu += delegate { var vratiSveCasove = VratiSveCasove(odabraniCas.Id); };
                            listaRealizacijaCasaView.Add(realizCasaView);
                            realizacijaCasaLayout.AddView(realizCasaView);
                            // Panels are added before their units load, and loads run one track
                            // after another. A panel can therefore be visible while
                            // NastavneCjeline is still unset, and it receives null if the request
                            // fails.
                            var nastavneCjeline = await VratiNastavneCjeline(smjer.SmjerId, odjeljenje.GrupaId);
                            realizCasaView.NastavneCjeline = nastavneCjeline;
                        }
                    }
                    else
                    {
                        RealizacijaCasaView realizCasaView = new RealizacijaCasaView(Context);
                        CasSmjerModelMobile javniSmjer = new CasSmjerModelMobile() { MetodskeJediniceLista = odabraniCas.MetodskeJedinice };
                        realizCasaView.Smjer = javniSmjer;
                        realizCasaView.OnDodajMetodskuJedinicu += delegate { var vratiSveCasove = VratiSveCasove(odabraniCas.Id); };
                        listaRealizacijaCasaView.Add(realizCasaView);
                        realizacijaCasaLayout.AddView(realizCasaView);
                        // 0 is passed as the smjerId when the lesson has no tracks.
                        var nastavneCjeline = await VratiNastavneCjeline(0, odjeljenje.GrupaId);
                        realizCasaView.NastavneCjeline = nastavneCjeline;
                    }
                }
            }
        }

        public async Task<NastavneCjelineListModel> VratiNastavneCjeline(int? smjerId, int? grupaId)
        {
            // Null ids interpolate as empty text. For example, Id 12, PredmetId 3, SvrhaPredmetaId
            // 1, smjerId 0 and grupaId null give "metodskejedinice/nastavne-cjeline/12/3/1/0/".
            var route = $"metodskejedinice/nastavne-cjeline/{odjeljenje.Id}/{odjeljenje.PredmetId}/{odjeljenje.SvrhaPredmetaId}/{smjerId}/{grupaId}";
            var request = new ClientRequest(route, Method.GET);
            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<NastavneCjelineListModel>(response.Content);
            }
            // The null goes straight into the panel's NastavneCjeline.
            return null;
        }

        public async Task KreirajRealizacijuCasa()
        {
            loader.Visibility = ViewStates.Visible;
            loader.BringToFront();
            var request = new ClientRequest("cas/kreiraj-realizaciju-casa", Method.POST);
            KreirajCasRealizacijaRequestModel zahtjev = null;
            // Builds one MetodskaJedinicaSmjer per panel, with Id and Naziv lists in the same
            // order as that panel's selections, so index i of both lists describes the same unit.
            if (odabraniCas.Smjerovi.Count() != 0)
            {
                var smjeroviMetodskaJedinica = new List<MetodskaJedinicaSmjer>();
                foreach (var realizCasaView in listaRealizacijaCasaView)
                {
                    var metodskaJedinicaSmjer = new MetodskaJedinicaSmjer()
                    {
                        SmjerId = realizCasaView.Smjer.SmjerId,
                        Smjer = realizCasaView.Smjer.Smjer,
                        MetodskeJediniceId = realizCasaView.OdabraneMetodskeJedinice.Select(x => x.Id).ToList(),
                        MetodskeJedinice = realizCasaView.OdabraneMetodskeJedinice.Select(x => x.Naziv).ToList(),
                    };
                    smjeroviMetodskaJedinica.Add(metodskaJedinicaSmjer);
                }
                 zahtjev = new KreirajCasRealizacijaRequestModel()
                    {
                        CasGodine = odabraniCas.CasGodine.GetValueOrDefault(),
                        CasId = odabraniCas.Id,
                        CasSemestra = 0,
                        SmjerMetodskeJedinice = smjeroviMetodskaJedinica,
                        MetodskeJediniceGrupa = null,
                 };
            }
            // Without tracks there is a single panel, whose selection goes into
            // MetodskeJediniceGrupa; a request built above for tracks is kept.
            MetodskaJedinicaGrupaBezSmjera metodskaJedinicaGrupa = new MetodskaJedinicaGrupaBezSmjera();

            // Each pass replaces metodskaJedinicaGrupa, so after the loop it holds only the last
            // panel's selection.
            foreach (var real in listaRealizacijaCasaView)
            {
                metodskaJedinicaGrupa = new MetodskaJedinicaGrupaBezSmjera()
                {
                    MetodskeJediniceId = real.OdabraneMetodskeJedinice.Select(x => x.Id).ToList(),
                    MetodskeJedinice = real.OdabraneMetodskeJedinice.Select(x => x.Naziv).ToList()
                    
                };
            }
            // The group request is built only when the track branch left zahtjev null, and only
            // this shape carries GrupaId.
            zahtjev ??= new KreirajCasRealizacijaRequestModel()
            {
                CasGodine = odabraniCas.CasGodine.GetValueOrDefault(),
                CasId = odabraniCas.Id,
                CasSemestra = 0,
                SmjerMetodskeJedinice = null,
                MetodskeJediniceGrupa = metodskaJedinicaGrupa,
                GrupaId = odjeljenje.GrupaId
            };
            request.AddBody(zahtjev);
            var response = await request.ExecuteAsync();

            // On success a toast is shown and OnCasRealizovan is raised. A BadRequest shows the
            // server's message, and any other failure shows a fixed message.
            if (response.IsOkNotEmpty())
            {
                Toast.MakeText(this.Context, GetString(Resource.String.uspjesno_kreiran_cas), ToastLength.Short).Show();
                OnCasRealizovan.Invoke(this, new EventArgs());
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                // The body is read as a JSON string literal: a body of "\"text\"" yields text.
                string greska = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, greska, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, "Greška pri održavanju časa", ToastLength.Short).Show();
            }
            // The reload runs after every outcome, so Realizovano is refreshed from the server,
            // and its final step hides the loader shown at the start of this method.
            var vratiSveCasove = VratiSveCasove(odabraniCas.Id);
        }
    }
}
