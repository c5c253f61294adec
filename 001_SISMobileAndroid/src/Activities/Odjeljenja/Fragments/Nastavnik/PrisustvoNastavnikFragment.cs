/*
 * Lets a teacher record attendance for one class on a chosen date. Writing Datum updates the date
 * field and reloads. UcitajCasovePoDatumu and UcitajUcenike each call the same endpoint. The first
 * sums up attendance per lesson to choose what is shown; the second rebuilds uceniciIzostanci and
 * casoviUcenika and rebinds the list through PrikaziUcenike. The radio group marks every student
 * present or absent at once. The button collects the lessons marked absent and posts them in one
 * group request. OnCreateView must run before Datum is written, because the setter uses the date
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Adapters.Nastavnik.Prisustvo;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.Prisustvo;
using SISMobileAndroid.Models.Response.Casovi;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using RestSharp;
using RString = SISMobileAndroid.Resource.String;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Nastavnik
{
    public class PrisustvoNastavnikFragment : Android.Support.V4.App.Fragment,
        DatePickerDialog.IOnDateSetListener
    {
        #region Injection props

        private string uloga;
        private TokenModel korisnik;
        private RazredNastavnika odjeljenje;
        private View view;

        #endregion

        #region Interface objekti

        private EditText datumEditText;
        private RadioGroup radioButtonGroup;
        private RadioButton radioButtonPrisutni;
        private RadioButton radioButtonOdsutni;
        private ListView listaUcenika;
        private TextView nemateCasovaText;
        private LinearLayout linearLayoutIzostanci;
        private Button unesiPrisustvoBtn;

        #endregion

        private List<CasModelMobile> casoviDana;
        private List<UcenikIzostanakCas> casoviUcenika;
        private bool datePickerDialog;
        /// <summary>
        /// Private backing value for Datum; code inside the class that needs the reload goes
        /// through Datum instead.
        /// </summary>
        private DateTime datum { get; set; }

        public DateTime Datum
        {
            get { return datum; }
            // The reload started here is not awaited, so the setter returns before any data
            // arrives.
            set
            {
                datum = value;
                datumEditText.Text = value.ToShortDateString();
                UcitajCasovePoDatumu();
            }
        }



        #region Liste za slanje podataka

        private UcenikZaEvidencijuIzostankaListModel ucenici = null;
        private List<UcenikIzostanak> uceniciIzostanci = null;
        private List<UcenikPrisustvoCasuModel> casovi;
        #endregion

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // With a null Arguments, the null-conditional calls give nulls, which fall into the
            // toast branches below.
            uloga = Arguments?.GetString("uloga");

            //Puni objekat sa podacima korisnika

            int messageId = RString.GreskaUcitavanjaPodataka;
            var korisnikJson = Arguments?.GetString("korisnik");

            if (korisnikJson != "null" && korisnikJson != null)
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, messageId, ToastLength.Short).Show();
            }

            var odjeljenjeJson = Arguments?.GetString("odjeljenje");

            if (odjeljenjeJson != "null" && odjeljenjeJson != null)
            {
                odjeljenje = JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeJson);
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, messageId, ToastLength.Short).Show();
                return;
            }

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.nastavnik_nova_evidencija, container, false);

            datumEditText = view.FindViewById<EditText>(Resource.Id.datumIzvodjenja);
            datumEditText.Text = DateTime.Now.ToShortDateString();
            datumEditText.Touch += DatumEditText_Click;

            radioButtonPrisutni = view.FindViewById<RadioButton>(Resource.Id.radioButtonPrisutni);
            radioButtonGroup = view.FindViewById<RadioGroup>(Resource.Id.radio_group);
            // The group is cleared before the handler is attached, so this clear does not run the
            // handler while uceniciIzostanci is still null.
            radioButtonGroup.ClearCheck();
            radioButtonGroup.CheckedChange += RadioButtonGroup_CheckedChange;

            radioButtonOdsutni = view.FindViewById<RadioButton>(Resource.Id.radioButtonOdsutni);
            listaUcenika = view.FindViewById<ListView>(Resource.Id.ucenici_lista);
            linearLayoutIzostanci = view.FindViewById<LinearLayout>(Resource.Id.linear_layout_izostanci);

            nemateCasovaText = view.FindViewById<TextView>(Resource.Id.nemateCasovaText);

            unesiPrisustvoBtn = view.FindViewById<Button>(Resource.Id.unesiPrisustvoBtn);
            unesiPrisustvoBtn.Click += UnesiPrisustvoBtn_Click;

            // Assigning Datum here starts the first load for today's date.
            Datum = DateTime.Now;

            return view;
        }

        private void UnesiPrisustvoBtn_Click(object sender, EventArgs e)
        {
            UcitajCasovePoDatumu();
            var adapter = (UceniciPrisustvoAdapter)listaUcenika.Adapter;
            // BtniAdapteri and Items are matched by index: entry i holds the per-lesson status of
            // student i.
            var adapters = adapter.BtniAdapteri;
            var items = adapter.Items;
            for(int i = 0; i < items.Count; i++)
            {
                // Only lessons marked Odsutan are kept. For example, a student with lessons A and
                // B where only B is absent keeps [B].
                items[i].Izostanci = adapters[i].Items.Where(x => x.StatusPrisustva == StatusPrisustva.Odsutan).ToList();
            }
            // Students with no absences are dropped, so a class where everyone is present sends an
            // empty UcenikIzostanci list.
            items = items.Where(x => x.Izostanci != null && x.Izostanci.Count > 0).ToList();
            // SmjerId is fixed at 0. Casovi comes from casoviUcenika, which holds the lessons of
            // the last student handled in UcitajUcenike.
            var model = new KreirajIzostankeGrupnoRequestModel(){
                RazredId = odjeljenje.Id,
                PredmetId = odjeljenje.PredmetId,
                SmjerId = 0,
                Datum = Datum,
                SvrhaPredmetaId = odjeljenje.SvrhaPredmetaId,
                Casovi = casoviUcenika.Select(c => c.CasId).ToArray(),
                UcenikIzostanci = items,
            };
            SnimiPrisustvo(model);
        }

        public async System.Threading.Tasks.Task SnimiPrisustvo(KreirajIzostankeGrupnoRequestModel model)
        {
            // On success the lessons are reloaded, which hides the radio group once attendance
            // exists for that date.
            var request = new ClientRequest("izostanci/grupno", Method.POST);
            request.AddBody(model);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                Toast.MakeText(Context, "Uspješno snimljeno prisustvo", ToastLength.Short).Show();
                UcitajCasovePoDatumu();
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                // A BadRequest body is read as a JSON string, so the message must come as a quoted
                // JSON string.
                string errorMessage = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, errorMessage, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, "Greška pri spašavanju prisustva", ToastLength.Short).Show();
            }
        }
        private void RadioButtonGroup_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            // Any checked id other than the absent button counts as present; a cleared group also
            // maps to present.
            var status = StatusPrisustva.Prisutan;
            if (e.CheckedId == Resource.Id.radioButtonOdsutni)
                status = StatusPrisustva.Odsutan;

            // The status is applied to every lesson of every loaded student, and the list is
            // rebuilt so the rows show it.
            foreach (var izostanak in uceniciIzostanci)
            {
                foreach (var prisustvo in izostanak.Izostanci)
                {
                    prisustvo.StatusPrisustva = status;
                }
            }

            PrikaziUcenike();
        }

        private void DatumEditText_Click(object sender, EventArgs e)
        {
            // The flag stops a second dialog from opening while one is showing; dismissing the
            // dialog resets it.
            if (!datePickerDialog)
            {
                datePickerDialog = true;
                // The platform date picker counts months from zero, so Month - 1 is passed here
                // and month + 1 is used in OnDateSet. For example, March is passed as 2 and comes
                // back as 2, which becomes 3.
                var datePicker = new DatePickerDialog(Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                datePicker.DismissEvent += (p, r) =>
                {
                    datePickerDialog = false;
                };
                datePicker.Show();
            }
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The text is set here and then set again by the Datum setter, which also reloads for
            // the new date.
            datumEditText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        public async System.Threading.Tasks.Task UcitajCasovePoDatumu()
        {
            // With Id 5, PredmetId 12, SvrhaPredmetaId 1 and GrupaId 3 this becomes
            // "izostanci/evidencija/razred/5/predmet/12/svrhaPredmetaId/1/grupaId/3?datum="
            // followed by the date as yyyy-MM-dd.
            string resource = $"izostanci/evidencija/razred/{odjeljenje.Id}/predmet/{odjeljenje.PredmetId}/svrhaPredmetaId/{odjeljenje.SvrhaPredmetaId}/grupaId/{odjeljenje.GrupaId}" + "?datum=" + Datum.ToString("yyyy-MM-dd");
            var request = new ClientRequest(resource, Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            // UcitajUcenike sends its own request and is not awaited, so the list is rebuilt
            // whatever this response is.
            UcitajUcenike();
            if (response.IsOkNotEmpty())
            {
                // All students' lessons are flattened and grouped by CasId, giving one entry per
                // lesson. UnesenoPrisustvo is true if any student has a status other than
                // Neodredeno; a null status becomes the enum's default value. For example, lesson
                // 7 with null and null gives false, while lesson 8 with Prisutan and null gives
                // true.
                casoviDana = JsonConvert.DeserializeObject<UcenikZaEvidencijuIzostankaListModel>(response.Content).Items.SelectMany(x => x.Casovi).GroupBy(x => x.CasId)
                    .Select(x => new CasModelMobile { Id = x.Key, UnesenoPrisustvo = x.Any(c => c.StatusPrisustva.GetValueOrDefault() != StatusPrisustva.Neodredeno) }).ToList();
                if (casoviDana.Count > 0)
                {
                    UcitajUcenike();

                    // Bulk marking is offered only when no lesson of the day has recorded
                    // attendance.
                    if (casoviDana.Any(x => x.UnesenoPrisustvo == true))
                    {
                        radioButtonGroup.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        radioButtonGroup.Visibility = ViewStates.Visible;
                    }
                    nemateCasovaText.Visibility = ViewStates.Gone;
                    linearLayoutIzostanci.Visibility = ViewStates.Visible;
                }
                else
                {
                    // With no lessons that day, the message is shown and the attendance area is
                    // hidden. A failed response changes none of these views.
                    nemateCasovaText.Visibility = ViewStates.Visible;
                    linearLayoutIzostanci.Visibility = ViewStates.Gone;
                }
            }
        }
        public async System.Threading.Tasks.Task UcitajUcenike()
        {
            string resource = $"izostanci/evidencija/razred/{odjeljenje.Id}/predmet/{odjeljenje.PredmetId}/svrhaPredmetaId/{odjeljenje.SvrhaPredmetaId}/grupaId/{odjeljenje.GrupaId}" + "?datum=" + Datum.ToString("yyyy-MM-dd");
            var request = new ClientRequest(resource, Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                ucenici = JsonConvert.DeserializeObject<UcenikZaEvidencijuIzostankaListModel>(response.Content);
                // The list is rebuilt from scratch on each call. Each lesson is copied into a
                // UcenikIzostanakCas, and a null status becomes the enum default.
                uceniciIzostanci = new List<UcenikIzostanak>();
                foreach (var ucenik in ucenici.Items)
                {
                    // casoviUcenika is replaced for each student, so after the loop it holds only
                    // the last student's lessons. If there are no students, it keeps its earlier
                    // value.
                    casoviUcenika = new List<UcenikIzostanakCas>();

                    foreach (var casUcenika in ucenik.Casovi)
                    {
                        casoviUcenika.Add(new UcenikIzostanakCas()
                        {
                            CasId = casUcenika.CasId,
                            Komentar = casUcenika.Komentar,
                            StatusPrisustva = casUcenika.StatusPrisustva.GetValueOrDefault(),
                            VrijemeOd = casUcenika.VrijemeOd,
                        });
                    };

                    uceniciIzostanci.Add(new UcenikIzostanak()
                    {
                        UcenikId = ucenik.UcenikId,
                        Izostanci = casoviUcenika,
                        PunoIme = ucenik.PunoIme,
                    });
                }
                PrikaziUcenike();
            }
        }

        public void PrikaziUcenike()
        {
            // A new adapter is made on each call, so per-row state from the previous adapter is
            // dropped.
            listaUcenika.Adapter = new UceniciPrisustvoAdapter(uceniciIzostanci);
            ListViewHelper.JustifyListViewHeightBasedOnChildren(listaUcenika);
        }
    }
}
