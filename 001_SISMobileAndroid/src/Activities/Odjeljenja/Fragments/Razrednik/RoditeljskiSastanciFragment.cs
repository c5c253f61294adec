/*
 * Manages one class's parent meetings and parent information in two lists, plus a dialog for
 * adding a meeting. OnCreateView starts two independent loads. UcitajInformacije fills the
 * information list. UcitajRoditeljskeSastanke fetches the meetings and then the pupils, and the
 * pupils both feed the meeting adapter and let the add button work. The add dialog stores its date
 * and times in Datum, VrijemeOd and VrijemeDo, which the picker callbacks update through the
 * EditText references kept in datumText, vrijemeOdText and vrijemeDoText. Saving posts a request
 * model and reloads the meetings. The three bool flags stop a second dialog or picker from opening
 * while one is already showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Adapters.SaradnjaSaRoditeljima;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Response.Ucenici;
using SISMobileAndroid.Models.Response.Ucenici.Razrednik;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik
{
    public class RoditeljskiSastanciFragment : Fragment, DatePickerDialog.IOnDateSetListener
    {
        //PickeriDialog
        public bool datePickerDialog { get; set; } = false;
        /// <summary>
        /// Shared by both time fields, so only one time picker can be open at a time, whichever
        /// field opened it.
        /// </summary>
        public bool timePickerDialog { get; set; } = false;
        /// <summary>
        /// EditText
        /// </summary>
        public EditText datumText { get; set; }
        /// <summary>
        /// These references let the picker callbacks, which run outside the dialog code, write the
        /// chosen value back into the current dialog's fields.
        /// </summary>
        public EditText vrijemeOdText { get; set; }
        public EditText vrijemeDoText { get; set; }
        /// <summary>
        /// DateTime
        /// </summary>
        DateTime Datum { get; set; }
        /// <summary>
        /// TimeSpan
        /// </summary>
        TimeSpan VrijemeOd { get; set; }
        /// <summary>
        /// All three hold the values last chosen in the add dialog and are reset each time the
        /// dialog opens.
        /// </summary>
        TimeSpan VrijemeDo { get; set; }
        /// <summary>
        /// Liste i modeli
        /// </summary>
        public List<RoditeljskiUcenikPrisustvoModel> OdabranUcenici { get; set; }
        string uloga;
        TokenModel korisnik;
        RazredNastavnika odjeljenje;
        View view;
        ListView roditeljskiListView;
        ListView informacijeListView;
        Button dodajRoditeljskiBtn;
        public UcenikRazredaListModel Ucenici { get; set; }
        /// <summary>
        /// informacije and roditeljskiSastanci hold the last successful responses; a failed reload
        /// leaves the previous value in place.
        /// </summary>
        InformacijeRoditeljaListModel informacije;
        RoditeljskiSastanakListModel roditeljskiSastanci;
        /// <summary>
        /// Set when the add dialog opens and cleared by both of its buttons; the dialog is not
        /// cancelable, so those buttons are the only way to reset it.
        /// </summary>
        bool otvorenDialog = false;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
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
            view = inflater.Inflate(Resource.Layout.fragment_roditeljski_sastanci, container, false);
            roditeljskiListView = view.FindViewById<ListView>(Resource.Id.roditeljski_listView);
            informacijeListView = view.FindViewById<ListView>(Resource.Id.informacije_listView);
            dodajRoditeljskiBtn = view.FindViewById<Button>(Resource.Id.dodajRoditeljskiBtn);
            // The class Id is stored boxed in the button's Tag, which is why the click handler
            // casts it back to int.
            dodajRoditeljskiBtn.Tag = odjeljenje.Id;
            dodajRoditeljskiBtn.Click += DodajRoditeljskiBtn_Click;
            // Both loads start here without being awaited, so the view is returned at once and
            // each list fills in when its responses arrive.
            var ucitajInformacije = UcitajInformacije();
            var ucitajRoditeljske = UcitajRoditeljskeSastanke();
            return view;
        }
        private void DodajRoditeljskiBtn_Click(object sender, EventArgs e)
        {
            // Ucenici stays null until UcitajRoditeljskeSastanke has loaded the students, and the
            // dialog needs them.
            if (!otvorenDialog && Ucenici != null)
            {
                var dodajRoditeljski = (Button)sender;
                var tag = (int)dodajRoditeljski.Tag;
                otvorenDialog = true;
                LayoutInflater li = LayoutInflater.From(this.Context);
                View promptView = li.Inflate(Resource.Layout.new_update_roditeljski_sastanci, null);

                AlertDialog.Builder alertbuilder = new AlertDialog.Builder(Context);
                alertbuilder.SetView(promptView);

                TextView title = (TextView)promptView.FindViewById(Resource.Id.dialog_Title);
                title.Text = GetString(Resource.String.Dodaj_roditeljski_sastanak);
                LinearLayout statusRoditeljskog = (LinearLayout)promptView.FindViewById(Resource.Id.statusRoditeljskogLayout);
                statusRoditeljskog.Visibility = ViewStates.Gone;
                var nazivEditText = (EditText)promptView.FindViewById(Resource.Id.naziv_editText);
                var datumEditText = (EditText)promptView.FindViewById(Resource.Id.datum_editText);
                var vrijemeOdEditText = (EditText)promptView.FindViewById(Resource.Id.vrijeme_od_editText);
                var vrijemeDoEditText = (EditText)promptView.FindViewById(Resource.Id.vrijeme_do_editText);
                var mjestoEditText = (EditText)promptView.FindViewById(Resource.Id.mjesto_editText);
                var pripremaEditText = (EditText)promptView.FindViewById(Resource.Id.priprema_editText);
                var statusSpinner = (Spinner)promptView.FindViewById(Resource.Id.status_edText);
                var zapisnikEditText = (EditText)promptView.FindViewById(Resource.Id.zapisnik_editText);

                var odabraniUcenici = (SISMobileAndroid.Components.MultiSpinner)promptView.FindViewById(Resource.Id.odabraniUcenici);
                // The flags from GetSelected are indexed the same way as Ucenici.FilterLista,
                // because SetItems was given that list's names in order. For example, flags {true,
                // false, true} pick pupils 0 and 2.
                odabraniUcenici.OnItemsSelected += delegate (object senderM, EventArgs a)
                {
                    var spinner = (SISMobileAndroid.Components.MultiSpinner)senderM;
                    bool[] selected = spinner?.GetSelected();
                    // The list is rebuilt from scratch on every change, so deselected pupils drop
                    // out.
                    this.OdabranUcenici = new List<RoditeljskiUcenikPrisustvoModel>();
                    for (int i = 0; i < selected.Length; i++)
                    {
                        if (selected[i])
                        {
                            this.OdabranUcenici.Add(new RoditeljskiUcenikPrisustvoModel()
                            {
                                Id = this.Ucenici.FilterLista[i].Id,
                                ImeIPrezime = this.Ucenici.FilterLista[i].ImeIPrezime,
                            });
                        }
                    }
                    return;
                };

                //DatumVrijeme
                datumText = datumEditText;
                Datum = DateTime.Now;
                datumEditText.Text = Datum.ToString("dd.MM.yyyy");
                // Touch fires for each motion event of one tap, so the datePickerDialog flag stops
                // several pickers from opening; the dismiss handler clears the flag again.
                datumEditText.Touch += delegate (object senderM, View.TouchEventArgs a)
                {
                    if (!datePickerDialog)
                    {
                        datePickerDialog = true;
                        // DatePickerDialog counts months from zero, so March (Month 3) is passed
                        // as 2; OnDateSet adds the one back.
                        DatePickerDialog datePicker = new DatePickerDialog(base.Context, this, this.Datum.Year, this.Datum.Month - 1, this.Datum.Day);
                        datePicker.DismissEvent += delegate (object p, EventArgs r)
                    {
                        datePickerDialog = false;
                        return;
                    };
                        // now Show the DatePickerDialog
                        datePicker.Show();
                    }
                    return;
                };

                // A default TimeSpan is zero, so both time fields start at 00:00.
                TimeSpan timeSpan = new TimeSpan();

                VrijemeOd = timeSpan;
                vrijemeOdText = vrijemeOdEditText;
                // The colon has to be escaped in a custom TimeSpan format string, which gives text
                // such as 09:05.
                vrijemeOdEditText.Text = VrijemeOd.ToString(@"hh\:mm");
                vrijemeOdEditText.Touch += delegate (object senderM, View.TouchEventArgs a)
                {
                    if (!timePickerDialog)
                    {
                        timePickerDialog = true;
                        // The final true selects the 24-hour picker, matching the hh:mm text in
                        // the fields.
                        TimePickerDialog timePicker = new TimePickerDialog(base.Context, new EventHandler<TimePickerDialog.TimeSetEventArgs>(this.VrijemeOdOnTimeSet), this.VrijemeOd.Hours, this.VrijemeOd.Minutes, true);
                        timePicker.DismissEvent += delegate (object p, EventArgs r)
                    {
                        timePickerDialog = false;
                        return;
                    };
                        // now Show the TimePickerDialog
                        timePicker.Show();
                    }
                    return;
                };

                VrijemeDo = timeSpan;
                vrijemeDoText = vrijemeDoEditText;
                vrijemeDoEditText.Text = VrijemeDo.ToString(@"hh\:mm");
                vrijemeDoEditText.Touch += delegate (object senderM, View.TouchEventArgs a)
                {
                    if (!timePickerDialog)
                    {
                        timePickerDialog = true;
                        TimePickerDialog timePicker = new TimePickerDialog(base.Context, new EventHandler<TimePickerDialog.TimeSetEventArgs>(this.VrijemeDoOnTimeSet), this.VrijemeDo.Hours, this.VrijemeDo.Minutes, true);
                        timePicker.DismissEvent += delegate (object p, EventArgs r)
                    {
                        timePickerDialog = false;
                        return;
                    };
                        // now Show the TimePickerDialog
                        timePicker.Show();
                    }
                    return;
                };

                // Ucenici is filled by UcitajRoditeljskeSastanke before the button opens this dialog;
                // the first pupil is preselected, if the class has any.
                odabraniUcenici.SetItems(Ucenici.FilterLista.Select(x => x.ImeIPrezime).ToList(), Ucenici.FilterLista.Count == 0 ? new int[0] : new[] { 0 }, null);

                // The positive button maps the chosen text back to StatusRoditeljskog by string
                // comparison, so these labels must match the literals checked there exactly.
                List<String> status = new List<string>();
                status.Add("Neodržan");
                status.Add("Održan");
                status.Add("Odgođen");
                var dataAdapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, status);
                dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                statusSpinner.Adapter = dataAdapter;

                // The handler is async so that DodajRoditeljski can be awaited on the UI thread.
                alertbuilder.SetCancelable(false).SetPositiveButton(GetString(Resource.String.sacuvaj), async delegate
                {
                    otvorenDialog = false;
                    // Neodržan is the default, and is used for any selected text that matches
                    // neither of the other two labels.
                    var statusSastanka = StatusRoditeljskog.Neodržan;
                    if ((string)statusSpinner.SelectedItem == "Održan")
                    {
                        statusSastanka = StatusRoditeljskog.Održan;
                    }
                    else if ((string)statusSpinner.SelectedItem == "Odgođen")
                    {
                        statusSastanka = StatusRoditeljskog.Odgođen;
                    }

                    // The date is sent as yyyy-MM-dd and the times as hh:mm, separately from the
                    // dd.MM.yyyy text shown in the dialog.
                    var model = new KreirajRoditeljskiSastanakRequestModel
                    {
                        Priprema = pripremaEditText.Text,
                        Zapisnik = zapisnikEditText.Text,
                        DatumVrijemeOdrzavanja = Datum.ToString("yyyy-MM-dd"),
                        StatusRoditeljskog = (int)statusSastanka,
                        RazredId = odjeljenje.Id,
                        Naziv = nazivEditText.Text,
                        Mjesto = mjestoEditText.Text,
                        VrijemeOd = VrijemeOd.ToString(@"hh\:mm"),
                        VrijemeDo = VrijemeDo.ToString(@"hh\:mm"),
                        OdabraniUcenici = OdabranUcenici,
                    };
                    await DodajRoditeljski(model);
                }).SetNegativeButton(Context.GetString(Resource.String.otkazi), delegate
                {
                    otvorenDialog = false;
                    alertbuilder.Dispose();
                });
                var alertDialog = alertbuilder.Create();
                alertDialog.Show();
            }
        }
        /// <summary>
        /// Sends the new meeting off the UI thread, then reloads the list on success. On a
        /// BadRequest the response body is read as a JSON string and shown as the message.
        /// </summary>
        public async Task DodajRoditeljski(KreirajRoditeljskiSastanakRequestModel model)
        {
            // string.Format with no arguments returns the path unchanged.
            string uri = string.Format(@"saradnjasaroditeljima/kreiraj-roditeljski");
            var request = new ClientRequest(uri, Method.POST);
            request.AddBody(model);
            var response = await request.ExecuteAsync();
            if (response.IsPostOk())
            {
                Toast.MakeText(Android.App.Application.Context, Resource.String.uspjesno_sacuvani_podaci, ToastLength.Short).Show();
                // The reload is started but not awaited, so the success toast appears before the
                // list is refreshed.
                var ucitajRoditeljske = UcitajRoditeljskeSastanke();
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                var greska = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, greska, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, Resource.String.greska, ToastLength.Short).Show();
            }
        }
        // datum
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The picker's month is zero-based, so month 11 becomes December. The field text uses
            // the current culture's short date format, and Datum keeps the actual value.
            datumText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            this.Datum = new DateTime(year, month + 1, dayOfMonth);
        }
        private void VrijemeOdOnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            this.VrijemeOd = new TimeSpan(e.HourOfDay, e.Minute, 0);
            vrijemeOdText.Text = VrijemeOd.ToString(@"hh\:mm");
        }
        private void VrijemeDoOnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            this.VrijemeDo = new TimeSpan(e.HourOfDay, e.Minute, 0);
            vrijemeDoText.Text = VrijemeDo.ToString(@"hh\:mm");
        }
        /// <summary>
        /// Gets the class's meetings and then its pupils. If the meetings request fails, nothing
        /// changes and Ucenici keeps its previous value, which is null on the first load and keeps
        /// the add button inactive.
        /// </summary>
        public async Task UcitajRoditeljskeSastanke()
        {
            string uri = string.Format(@"saradnjasaroditeljima/roditeljski-sastanci/{0}", odjeljenje.Id);
            ClientRequest request = new ClientRequest(uri, RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                roditeljskiSastanci = JsonConvert.DeserializeObject<RoditeljskiSastanakListModel>(response.Content);
                Ucenici = await UcitajUcenike();
                // If the pupils fail to load, the meeting list is not rebuilt, although
                // roditeljskiSastanci already holds the new response.
                if (Ucenici == null)
                {
                    Toast.MakeText(Android.App.Application.Context, Resource.String.greska, ToastLength.Short).Show();
                    return;
                }
                // Sorting by name before the adapter and the add dialog use the list gives both
                // the same order, which the selection indexes in the dialog depend on.
                Ucenici.FilterLista = Ucenici.FilterLista.OrderBy(x => x.ImeIPrezime).ToList();
                // A new adapter is made on every reload, and the reload handler is attached to it,
                // so handlers on earlier adapters are left behind with them.
                roditeljskiListView.Adapter = new RoditeljskiAdapter(roditeljskiSastanci.Items, odjeljenje, Ucenici);
                var adapter = (RoditeljskiAdapter)roditeljskiListView.Adapter;
                adapter.OnDodajRoditeljski += delegate (object sender, EventArgs e)
                {
                    var ucitajRoditeljske = UcitajRoditeljskeSastanke();
                };
                // This runs after the new adapter is set, so the helper works on the current
                // items.
                Helpers.ListViewHelper.JustifyListViewHeightBasedOnChildren(roditeljskiListView);
            }
        }
        /// <summary>
        /// Returns null when the response is not a non-empty success, and the caller treats that as
        /// an error.
        /// </summary>
        public async Task<UcenikRazredaListModel> UcitajUcenike()
        {
            string uri = string.Format(@"ednevnik/ucenici/ucenici-razreda/{0}", odjeljenje.Id);
            ClientRequest request = new ClientRequest(uri, RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<UcenikRazredaListModel>(response.Content);
            }
            return null;
        }
        /// <summary>
        /// On a successful, non-empty response the model is replaced and the list redrawn;
        /// otherwise the list is left as it was.
        /// </summary>
        public async Task UcitajInformacije()
        {
            string uri = string.Format(@"saradnjasaroditeljima/razred/{0}/informacije", odjeljenje.Id);
            ClientRequest request = new ClientRequest(uri, RestSharp.Method.GET);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                informacije = JsonConvert.DeserializeObject<InformacijeRoditeljaListModel>(response.Content);
                // PrikaziInformacije contains no await, so it runs to completion inside this call
                // even though its Task is not awaited.
                var prikaziInformacije = PrikaziInformacije();
            }
        }
        public async Task PrikaziInformacije()
        {
            informacijeListView.Adapter = new InformacijeAdapter(informacije.Items, odjeljenje);
            var adapter = (InformacijeAdapter)informacijeListView.Adapter;
            // When the adapter raises OnDodajInformacije, the whole fetch-and-display cycle runs
            // again with a new adapter.
            adapter.OnDodajInformacije += delegate (object sender, EventArgs e)
            {
                var ucitajInformacije = UcitajInformacije();
            };
            Helpers.ListViewHelper.JustifyListViewHeightBasedOnChildren(informacijeListView);
        }
    }
}
