/*
 * Binds a list of parent-teacher meeting items to rows that show name, status tag, date and time
 * range, and location, and gives each row an edit button that opens an edit dialog. A click sets
 * otvorenDialog, loads the full meeting through UcitajRoditeljski, and fills the dialog from the
 * list item. Confirming builds a request model that AzurirajRoditeljski posts, raising
 * OnDodajRoditeljski on success. The date and time pickers write into the shared Datum, VrijemeOd
 * and VrijemeDo properties and into EditText references kept on the adapter, so one dialog's
 * fields are tracked at a time. The student multi-select maps its checked indexes back to
 * Ucenici.FilterLista to build OdabranUcenici, which the confirm handler sends.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Response.Ucenici.Razrednik;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlertDialog = Android.Support.V7.App.AlertDialog;

namespace SISMobileAndroid.Adapters.SaradnjaSaRoditeljima
{
    /// <summary>
    /// The adapter is its own date listener: OnDateSet runs because `this` is passed to
    /// DatePickerDialog. The time pickers built in GetView use the separate VrijemeOdOnTimeSet and
    /// VrijemeDoOnTimeSet handlers instead of OnTimeSet.
    /// </summary>
    public class RoditeljskiAdapter : BaseAdapter<RoditeljskiSastanakListModelItem>, DatePickerDialog.IOnDateSetListener, TimePickerDialog.IOnTimeSetListener
    {
        public List<RoditeljskiSastanakListModelItem> Items { get; set; }
        /// <summary>
        /// True from an edit click until confirm, cancel or a failed load. It blocks a second
        /// dialog and decides whether GetView resets OdabranUcenici.
        /// </summary>
        private bool otvorenDialog = false;
        /// <summary>
        /// Set true when a picker is shown and cleared on its DismissEvent. Touch fires for every
        /// motion event, such as down and up, and this flag keeps one touch from opening several
        /// pickers.
        /// </summary>
        public bool datePickerDialog { get; set; }
        public bool timePickerDialog { get; set; }
        /// <summary>
        /// Holds the date field of the dialog that is open now, so OnDateSet can write into it.
        /// </summary>
        public EditText datumText { get; set; }
        /// <summary>
        /// The chosen date. It is seeded from the list item, replaced by OnDateSet and read when
        /// the dialog is confirmed.
        /// </summary>
        private DateTime Datum { get; set; }
        public EditText vrijemeOdText { get; set; }
        /// <summary>
        /// Start time. It is seeded from the item, or TimeSpan.Zero when the item's value is null,
        /// and replaced by the "od" picker.
        /// </summary>
        private TimeSpan VrijemeOd { get; set; }
        public EditText vrijemeDoText { get; set; }
        private TimeSpan VrijemeDo { get; set; }

        /// <summary>
        /// Raised after a successful update so the owner can react, for example by reloading the
        /// list.
        /// </summary>
        public event EventHandler OnDodajRoditeljski;
        /// <summary>
        /// Attendees sent in the update request. The multi-select handler rebuilds it from scratch
        /// on each change.
        /// </summary>
        public List<RoditeljskiUcenikPrisustvoModel> OdabranUcenici { get; set; }
        /// <summary>
        /// odjeljenje supplies RazredId for the request. ucenici supplies FilterLista, whose order
        /// defines the multi-select indexes.
        /// </summary>
        public RoditeljskiAdapter(List<RoditeljskiSastanakListModelItem> items, Models.Response.Razredi.RazredNastavnika odjeljenje, Models.Response.Ucenici.Razrednik.UcenikRazredaListModel ucenici)
        {
            Items = items;
            Odjeljenje = odjeljenje;
            this.Ucenici = ucenici;
        }

        public override RoditeljskiSastanakListModelItem this[int position] => Items[position];

        public override int Count => Items.Count;

        /// <summary>
        /// Rows cannot be selected or clicked. All interaction goes through the row's edit button.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return false;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public Models.Response.Razredi.RazredNastavnika Odjeljenje { get; set; }

        public UcenikRazredaListModel Ucenici { get; set; }

        /// <summary>
        /// Reuses convertView and its holder when given one and inflates the row layout only when
        /// convertView is null.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.single_aktivnost_roditeljski_list_view_row, parent, false);

                // Find views
                TextView naziv = view.FindViewById<TextView>(Resource.Id.roditeljskiNaziv);
                TextView status = view.FindViewById<TextView>(Resource.Id.roditeljskiStatus);
                TextView datumVrijeme = view.FindViewById<TextView>(Resource.Id.roditeljskiDatumBroj);
                TextView lokacija = view.FindViewById<TextView>(Resource.Id.roditeljskiLokacija);
                ImageButton izmjenaBtn = view.FindViewById<ImageButton>(Resource.Id.roditeljskiIzmjenaBtn);

                // Keeps the looked-up views in Tag so a recycled row skips FindViewById.
                view.Tag = new RoditeljskiViewHolder() { Naziv = naziv, Status = status, DatumVrijeme = datumVrijeme, Lokacija = lokacija, IzmjenaBtn = izmjenaBtn };
            }

            var holder = (RoditeljskiViewHolder)view.Tag;

            //Set the data to be displayed
            holder.Naziv.Text = Items[position].Naziv;
            // Resets the attendee list when a row is bound while no dialog is open; while the dialog
            // is open it is filled only when the student picker reports a selection.
            if (!otvorenDialog)
            {
                OdabranUcenici = new List<RoditeljskiUcenikPrisustvoModel>();
            }
            // Turns the meeting status into a label and a background colour resource.
            var tag = DajTag(Items[position].StatusRoditeljskog);
            holder.Status.Text = tag.Text;
            holder.Status.SetBackgroundResource(tag.Boja);
            // The escaped colon is needed because TimeSpan custom formats take separators only as
            // literals. 9h5m gives "09:05", and a null time yields null, which concatenates as
            // empty, e.g. "..., -10:30".
            holder.DatumVrijeme.Text = Items[position].DatumVrijemeOdrzavanja.ToString("dd.MM.yyyy, ") + Items[position].VrijemeOd?.ToString("hh\\:mm") + "-" + Items[position].VrijemeDo?.ToString("hh\\:mm");
            holder.Lokacija.Text = Items[position].Mjesto;

            // The row index goes in the button's Tag so the handler reads the index current at
            // click time from the sender.
            holder.IzmjenaBtn.Tag = position;
            holder.IzmjenaBtn.Click += async delegate (object sender, EventArgs eventArgs)
            {
                if (!otvorenDialog)
                {
                    var b = (ImageButton)sender;
                    int index = (int)b.Tag;
                    otvorenDialog = true;
                    // Loads the full meeting from the server because the list item does not carry
                    // the selected attendees. The dialog opens once it has arrived.
                    var odabraniRoditeljski = await UcitajRoditeljski(Items[index].Id);
                    // A null result means a non-OK or empty response. Clearing the flag lets the
                    // user try again.
                    if (odabraniRoditeljski == null)
                    {
                        otvorenDialog = false;
                        Toast.MakeText(Android.App.Application.Context, Resource.String.greska, ToastLength.Short).Show();
                        return;
                    }
                    LayoutInflater inflater = LayoutInflater.From(parent.Context);
                    // Inflated with no root because the dialog supplies the parent.
                    View alertView = inflater.Inflate(Resource.Layout.activity_azuriraj_roditeljski, null);
                    // Build an alert dialog here
                    AlertDialog.Builder alertbuilder = new AlertDialog.Builder(parent.Context);
                    alertbuilder.SetView(alertView);

                    TextView naslovDijaloga = alertView.FindViewById<TextView>(Resource.Id.alertTitle);
                    naslovDijaloga.Text = parent.Context.GetString(Resource.String.uredjivanjeRoditeljskog_naslov);

                    LinearLayout odrzanLayout = alertView.FindViewById<LinearLayout>(Resource.Id.odrzanLayout);
                    EditText nazivText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiNaziv);
                    EditText datumText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiDatum);
                    EditText vrijemeOdText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiVrijemeOd);
                    EditText vrijemeDoText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiVrijemeDo);
                    EditText mjestoText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiMjesto);
                    EditText pripremaText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiPriprema);
                    Spinner spinnerStatusRoditeljskog = alertView.FindViewById<Spinner>(Resource.Id.azurirajRoditeljskiStatus);
                    EditText zapisnikText = alertView.FindViewById<EditText>(Resource.Id.azurirajRoditeljskiZapisnik);
                    var multispinner_ucenici = alertView.FindViewById<Components.MultiSpinner>(Resource.Id.azurirajRoditeljskiUcenici);
                    // selected[i] lines up with FilterLista[i] because SetItems below receives the
                    // names in FilterLista order. For example, checks [true, false, true] add the
                    // students at indexes 0 and 2.
                    multispinner_ucenici.OnItemsSelected += delegate
                    {
                        var selected = multispinner_ucenici?.GetSelected();
                        OdabranUcenici = new List<RoditeljskiUcenikPrisustvoModel>();
                        for (int i = 0; i < selected.Length; i++)
                        {
                            if (selected[i])
                            {
                                OdabranUcenici.Add(new RoditeljskiUcenikPrisustvoModel { Id = Ucenici.FilterLista[i].Id, ImeIPrezime = Ucenici.FilterLista[i].ImeIPrezime });
                            }
                        }
                    };

                    // Cleared for the new dialog so its date field starts touchable.
                    datePickerDialog = false;
                    // Points the adapter field at this dialog's field so OnDateSet updates the
                    // visible one.
                    this.datumText = datumText;
                    Datum = Items[index].DatumVrijemeOdrzavanja;
                    datumText.Text = Items[index].DatumVrijemeOdrzavanja.ToString("dd.MM.yyyy");
                    datumText.Touch += delegate
                    {
                        if (!datePickerDialog)
                        {
                            datePickerDialog = true;
                            // Android DatePicker months are zero-based, so the month is reduced by
                            // 1 here and OnDateSet adds it back.
                            DatePickerDialog datePicker = new DatePickerDialog(parent.Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                            datePicker.DismissEvent += delegate
                            {
                                this.datePickerDialog = false;
                            };
                            datePicker.Show();
                        }
                    };

                    nazivText.Text = Items[index].Naziv;

                    timePickerDialog = false;
                    // GetValueOrDefault turns a null start time into 00:00, which is what confirm
                    // sends unless the picker changes it.
                    VrijemeOd = Items[index].VrijemeOd.GetValueOrDefault();
                    this.vrijemeOdText = vrijemeOdText;
                    // Tag "od" or "do" tells OnTimeSet which field and value to update.
                    vrijemeOdText.Tag = "od";
                    vrijemeOdText.Text = Items[index].VrijemeOd?.ToString("hh\\:mm");
                    vrijemeOdText.Touch += delegate
                    {
                        if (!timePickerDialog)
                        {
                            timePickerDialog = true;
                            // The picker opens at the list item's time, not at VrijemeOd. The
                            // final argument selects the 24-hour view.
                            TimePickerDialog timePicker = new TimePickerDialog(parent.Context, VrijemeOdOnTimeSet, Items[index].VrijemeOd.GetValueOrDefault().Hours, Items[index].VrijemeOd.GetValueOrDefault().Minutes, true);
                            timePicker.DismissEvent += delegate
                            {
                                this.timePickerDialog = false;
                            };
                            timePicker.Show();
                        }
                    };

                    VrijemeDo = Items[index].VrijemeDo.GetValueOrDefault();
                    this.vrijemeDoText = vrijemeDoText;
                    vrijemeDoText.Tag = "do";
                    vrijemeDoText.Text = Items[index].VrijemeDo?.ToString("hh\\:mm");
                    vrijemeDoText.Touch += delegate
                    {
                        if (!timePickerDialog)
                        {
                            timePickerDialog = true;
                            // Same as the start-time field, but it writes through
                            // VrijemeDoOnTimeSet into VrijemeDo.
                            TimePickerDialog timePicker = new TimePickerDialog(parent.Context, VrijemeDoOnTimeSet, Items[index].VrijemeDo.GetValueOrDefault().Hours, Items[index].VrijemeDo.GetValueOrDefault().Minutes, true);
                            timePicker.DismissEvent += delegate
                            {
                                this.timePickerDialog = false;
                            };
                            timePicker.Show();
                        }
                    };

                    mjestoText.Text = Items[index].Mjesto;
                    pripremaText.Text = Items[index].Priprema;

                    zapisnikText.Text = Items[index].Zapisnik;
                    // Converts the loaded attendees into FilterLista positions. With ids [7, 3, 9]
                    // and attendees 9 and 3, the result holds 2 and 1, ordered by attendee name.
                    // Attendees missing from FilterLista get IndexOf -1 and are skipped.
                    var odabrani = new List<int>();
                    var ucenici = Ucenici.FilterLista.Select(x => x.Id).ToList();
                    foreach (var ucenik in odabraniRoditeljski.OdabraniUcenici.OrderBy(x => x.ImeIPrezime))
                    {
                        var i = ucenici.IndexOf(ucenik.Id);
                        if (i >= 0)
                        {
                            odabrani.Add(i);
                        }
                    }
                    // This only checks the spinner entries. OdabranUcenici is rebuilt from the
                    // spinner only when OnItemsSelected fires.
                    multispinner_ucenici.SetItems(Ucenici.FilterLista.Select(x => x.ImeIPrezime).ToList(), odabrani.ToArray(), null);

                    // The list order must match the SetSelection indexes 0, 1, 2 below, and these
                    // strings are compared again on confirm.
                    var statusiRoditeljskog = new List<string> { "Neodržan", "Održan", "Odgođen" };
                    var adapterStatus = new ArrayAdapter<string>(parent.Context, Android.Resource.Layout.SimpleSpinnerItem, statusiRoditeljskog);
                    adapterStatus.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spinnerStatusRoditeljskog.Adapter = adapterStatus;
                    // The odrzanLayout section is shown only while "Održan" is selected and hidden
                    // for the other two statuses.
                    spinnerStatusRoditeljskog.ItemSelected += delegate (object _sender, AdapterView.ItemSelectedEventArgs e)
                    {
                        if (statusiRoditeljskog[e.Position] == "Održan")
                        {
                            odrzanLayout.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            odrzanLayout.Visibility = ViewStates.Gone;
                        }
                    };
                    // Every status other than Neodržan and Održan, including unexpected values,
                    // selects index 2, "Odgođen".
                    if (odabraniRoditeljski.StatusRoditeljskog == StatusRoditeljskog.Neodržan)
                    {
                        spinnerStatusRoditeljskog.SetSelection(0);
                    }
                    else if (odabraniRoditeljski.StatusRoditeljskog == StatusRoditeljskog.Održan)
                    {
                        spinnerStatusRoditeljskog.SetSelection(1);
                    }
                    else
                    {
                        spinnerStatusRoditeljskog.SetSelection(2);
                    }

                    // Not cancelable, so back and outside taps do nothing. Only the two buttons
                    // close the dialog, and both clear otvorenDialog.
                    alertbuilder.SetCancelable(false)
                    .SetPositiveButton(parent.Context.GetString(Resource.String.potvrdi), async delegate {
                        otvorenDialog = false;
                        // Starts at Neodržan, so any selected text other than the two compared
                        // strings maps to Neodržan.
                        var statusRoditeljskog = StatusRoditeljskog.Neodržan;
                        if ((string)spinnerStatusRoditeljskog.SelectedItem == "Održan")
                        {
                            statusRoditeljskog = StatusRoditeljskog.Održan;
                        }
                        else if ((string)spinnerStatusRoditeljskog.SelectedItem == "Odgođen")
                        {
                            statusRoditeljskog = StatusRoditeljskog.Odgođen;
                        }

                        // The date is sent as yyyy-MM-dd and the times as hh:mm, using Datum,
                        // VrijemeOd and VrijemeDo as left by the pickers.
                        var model = new Models.Request.SaradnjaSaRoditeljima.AzurirajRoditeljskiSastanakRequestModel()
                        {
                            Priprema = pripremaText.Text,
                            Zapisnik = zapisnikText.Text,
                            DatumVrijemeOdrzavanja = Datum.ToString("yyyy-MM-dd"),
                            StatusRoditeljskog = (int)statusRoditeljskog,
                            RazredId = Odjeljenje.Id,
                            RoditeljskiSastanakId = odabraniRoditeljski.Id,
                            Naziv = nazivText.Text,
                            Mjesto = mjestoText.Text,
                            VrijemeOd = VrijemeOd.ToString("hh\\:mm"),
                            VrijemeDo = VrijemeDo.ToString("hh\\:mm"),
                            OdabraniUcenici = OdabranUcenici
                        };
                        //update request
                        await AzurirajRoditeljski(odabraniRoditeljski.Id, model);
                    })
                    .SetNegativeButton(parent.Context.GetString(Resource.String.odustani), delegate {
                        // Clearing the flag lets the edit button open a dialog again.
                        otvorenDialog = false;
                        alertbuilder.Dispose();
                    });
                    Dialog dialog = alertbuilder.Create();
                    dialog.Show();
                }
            };
            return view;
        }

        /// <summary>
        /// POSTs the model to the meeting's update path. On success it shows a message and raises
        /// OnDodajRoditeljski. On BadRequest it shows the server's message; on any other failure it
        /// shows a generic error.
        /// </summary>
        public async Task AzurirajRoditeljski(int id, Models.Request.SaradnjaSaRoditeljima.AzurirajRoditeljskiSastanakRequestModel model)
        {
            var path = $"saradnjasaroditeljima/azuriraj-roditeljski/{id}";
            var request = new ClientRequest(path, RestSharp.Method.POST);
            request.AddBody(model);

            var response = await request.ExecuteAsync();
            if (response.IsPostOk())
            {
                Toast.MakeText(Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.rodListSucc), ToastLength.Short).Show();
                OnDodajRoditeljski(this, new EventArgs());
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                // The BadRequest body is read as a JSON string literal and shown as the toast
                // text.
                var message = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.aktivnostiListError), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// GETs one meeting by id and returns it deserialized only when the response is OK and not
        /// empty, else null. The click handler treats null as a load error.
        /// </summary>
        public async Task<RoditeljskiSastanakModel> UcitajRoditeljski(int id)
        {
            var path = $"saradnjasaroditeljima/{id}";
            var request = new ClientRequest(path, RestSharp.Method.GET);
            var response = await request.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<RoditeljskiSastanakModel>(response.Content);
            }

            return null;
        }

        /// <summary>
        /// month arrives zero-based, so 0 becomes January. The field shows the current culture's
        /// short date format, while Datum keeps the value that confirm sends.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            datumText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        /// <summary>
        /// Seconds are always 0. Hour 9 and minute 5 store 09:05 and display "09:05".
        /// </summary>
        private void VrijemeOdOnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            VrijemeOd = new TimeSpan(e.HourOfDay, e.Minute, 0);
            vrijemeOdText.Text = VrijemeOd.ToString("hh\\:mm");
        }

        /// <summary>
        /// Same as the start-time handler, but it writes VrijemeDo and its field.
        /// </summary>
        private void VrijemeDoOnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            VrijemeDo = new TimeSpan(e.HourOfDay, e.Minute, 0);
            vrijemeDoText.Text = VrijemeDo.ToString("hh\\:mm");
        }

        /// <summary>
        /// Branches on the Tag of the TimePicker passed in: "od" updates the start time and
        /// anything else the end time. The text is not zero-padded, so 9 and 5 display "9:5".
        /// </summary>
        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            var tag = (string)view.Tag;
            if (tag == "od")
            {
                vrijemeOdText.Text = hourOfDay.ToString() + ":" + minute.ToString();
                VrijemeOd = new TimeSpan(hourOfDay, minute, 0);
            }
            else
            {
                vrijemeDoText.Text = hourOfDay.ToString() + ":" + minute.ToString();
                VrijemeDo = new TimeSpan(hourOfDay, minute, 0);
            }
        }

        /// <summary>
        /// Each of the three known statuses gets its own label and colour. Any other value falls to
        /// "Neobrađen" with the same colour as Neodržan.
        /// </summary>
        public Models.Response.Izostanci.IzostanakTagModel DajTag(StatusRoditeljskog tag)
        {
            switch (tag)
            {
                case StatusRoditeljskog.Neodržan:
                    return new Models.Response.Izostanci.IzostanakTagModel { Text = "Neodržan", Boja = Resource.Color.CvijetLjubicasta };
                case StatusRoditeljskog.Održan:
                    return new Models.Response.Izostanci.IzostanakTagModel { Text = "Održan", Boja = Resource.Color.Zelena };
                case StatusRoditeljskog.Odgođen:
                    return new Models.Response.Izostanci.IzostanakTagModel { Text = "Odgođen", Boja = Resource.Color.SpanYellow };
                default:
                    return new Models.Response.Izostanci.IzostanakTagModel { Text = "Neobrađen", Boja = Resource.Color.CvijetLjubicasta };
            }
        }
    }
}
