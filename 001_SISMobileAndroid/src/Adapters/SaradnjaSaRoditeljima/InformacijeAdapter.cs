/*
 * Shows one row per pupil, each holding a nested list of that pupil's parent-meeting records and
 * an add button that opens a dialog for a new record. GetView fills each row through a view holder
 * kept in the view's Tag. It also assigns a nested InformacijeListItemAdapter, whose own
 * OnDodajInformacije is forwarded to this adapter's event. The dialog and the DatePickerDialog
 * share the Datum field and the datumText box, and the picker reports back through OnDateSet.
 * Saving builds a request from Odjeljenje, the pupil and Datum and posts it through
 * DodajInformacije. The otvorenDialog and datePickerDialog flags keep a second dialog or picker
 * from opening while one is on screen.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;

namespace SISMobileAndroid.Adapters.SaradnjaSaRoditeljima
{
    /// <summary>
    /// Implements IOnDateSetListener so that the picker opened from the dialog's date box reports
    /// the chosen date back through OnDateSet on this adapter.
    /// </summary>
    public class InformacijeAdapter : BaseAdapter<InformacijeRoditeljaListModelItem>, DatePickerDialog.IOnDateSetListener
    {

        public InformacijeAdapter(List<InformacijeRoditeljaListModelItem> items, Models.Response.Razredi.RazredNastavnika odjeljenje)
        {
            Items = items;
            Odjeljenje = odjeljenje;
        }

        public event EventHandler OnDodajInformacije;

        public List<InformacijeRoditeljaListModelItem> Items { get; set; }
        public Models.Response.Razredi.RazredNastavnika Odjeljenje { get; set; }
        /// <summary>
        /// Set when a dialog is built and cleared only by its Save or Cancel button, so at most one
        /// add dialog is open at a time.
        /// </summary>
        private bool otvorenDialog;
        /// <summary>
        /// True while a date picker is shown; the picker's DismissEvent resets it, so touching the
        /// date box again cannot stack a second picker.
        /// </summary>
        public bool datePickerDialog { get; set; }
        /// <summary>
        /// Points at the date box of the most recently opened dialog, which is the box OnDateSet
        /// writes into.
        /// </summary>
        public EditText datumText { get; set; }
        /// <summary>
        /// Date chosen in the open dialog; it is reset to the current date each time a dialog opens
        /// and is sent with the request on Save.
        /// </summary>
        private DateTime Datum { get; set; }

        public override InformacijeRoditeljaListModelItem this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Rows are not selectable as a whole; all interaction goes through the add button and the
        /// nested list.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return false;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available
            if (view == null) // otherwise create a new one
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.swipe_informacije_roditelja, parent, false);
                var name = view.FindViewById<TextView>(Resource.Id.txtIme);
                var image = view.FindViewById<ImageView>(Resource.Id.imgProfile);
                var dodajBtn = view.FindViewById<Button>(Resource.Id.dodajBtn);
                var informacijeUcenika = view.FindViewById<ListView>(Resource.Id.informacijeLista);

                // The holder is created only for a freshly inflated view; recycled views bring
                // their holder back through Tag.
                view.Tag = new InformacijeViewHolder() { ImePrezime = name, Slika = image, InformacijeUcenika = informacijeUcenika, DodajBtn = dodajBtn };
            }
            InformacijeViewHolder holder = (InformacijeViewHolder)view.Tag;

            holder.ImePrezime.Text = Items[position].ImeIPrezime;
            // A new nested adapter is built on every bind, so the nested list always shows the
            // records of the pupil now at this position.
            holder.InformacijeUcenika.Adapter = new InformacijeListItemAdapter(Items[position].InformacijeRoditelja, Items[position]);
            InformacijeListItemAdapter adapter = (InformacijeListItemAdapter)holder.InformacijeUcenika.Adapter;
            // Add events from the nested list surface as this adapter's OnDodajInformacije, with
            // this adapter as the sender.
            adapter.OnDodajInformacije += (sender, e) =>
            {
                OnDodajInformacije(this, new EventArgs());
            };
            // Called after the nested adapter is assigned, so the helper works with this pupil's
            // records.
            ListViewHelper.JustifyListViewHeightBasedOnChildren(holder.InformacijeUcenika);

            // The click handler reads the position back from Tag instead of from the bind, so it
            // uses whichever pupil the button currently shows.
            holder.DodajBtn.Tag = position;
            // The handler of the previous bind is removed, so a recycled button keeps only one.
            holder.DodajBtn.Click -= holder.DodajKlik;
            holder.DodajKlik = (sender, e) =>
            {
                if (!otvorenDialog)
                {
                    Button button = (Button)sender;
                    int indexUcenika = (int)button.Tag;
                    otvorenDialog = true;
                    LayoutInflater factory = LayoutInflater.From(parent.Context);
                    // Inflated without a parent because the builder attaches the view to the
                    // dialog.
                    View dialogView = factory.Inflate(Resource.Layout.dialog_unos_informacija, null);
                    var alertbuilder = new Android.Support.V7.App.AlertDialog.Builder(parent.Context);
                    alertbuilder.SetView(dialogView);
                    var imePrezime = dialogView.FindViewById<TextView>(Resource.Id.imePrezimeUcenika);
                    var slika = dialogView.FindViewById<ImageView>(Resource.Id.imgProfile);
                    var datum = dialogView.FindViewById<EditText>(Resource.Id.datumText);

                    this.datumText = datum;
                    Datum = DateTime.Now;
                    // Shown as two-digit day, two-digit month and four-digit year separated by
                    // dots, for example day 5 of month 3 gives "05.03." followed by the year.
                    datum.Text = Datum.ToString("dd.MM.yyyy");
                    datum.Touch += (_, _) =>
                        {
                            if (!datePickerDialog)
                            {
                                this.datePickerDialog = true;
                                // DatePickerDialog counts months from zero, so March (3) is passed
                                // as 2; OnDateSet adds the 1 back.
                                DatePickerDialog datePicker = new DatePickerDialog(parent.Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                                datePicker.DismissEvent += (p, r) =>
                                {
                                    this.datePickerDialog = false;
                                };
                                datePicker.Show();
                            }
                        };


                    var komentar = (EditText)dialogView.FindViewById(Resource.Id.komentarText);

                    imePrezime.Text = Items[indexUcenika].ImeIPrezime;

                    // The dialog cannot be dismissed by back or outside touch, because only the
                    // two buttons clear otvorenDialog.
                    alertbuilder.SetCancelable(false)
                    .SetPositiveButton(
                        parent.Context.GetString(Resource.String.global_spasi),
                        async delegate
                        {
                            // The flag is cleared before the request starts, so another dialog may
                            // be opened while the post is still running.
                            otvorenDialog = false;
                            KreirajInformacijeRoditeljaRequestModel request = new KreirajInformacijeRoditeljaRequestModel()
                            {
                                RazredId = Odjeljenje.Id,
                                UcenikId = Items[indexUcenika].Id,
                                Datum = Datum.ToString("yyyy-MM-dd"),
                                Zapisnik = komentar.Text
                            };
                            await DodajInformacije(request);

                        })
                    .SetNegativeButton(
                        parent.Context.GetString(Resource.String.global_otkazi),
                        delegate
                        {
                            // Cancel sends nothing; it only frees the dialog flag and disposes the
                            // builder.
                            otvorenDialog = false;
                            alertbuilder.Dispose();
                        });
                    Android.Support.V7.App.AlertDialog alert = alertbuilder.Create();

                    alert.Show();
                }
            };
            holder.DodajBtn.Click += holder.DodajKlik;

            return view;
        }
        /// <summary>
        /// The month arrives zero-based and is shifted by one. After a pick the box shows the
        /// culture's short date format rather than the dd.MM.yyyy text set when the dialog opened.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            datumText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        /// <summary>
        /// Posts the new record. On success it shows a confirmation toast and raises
        /// OnDodajInformacije so a listener can reload. A 400 response carries a JSON string that
        /// is decoded and shown as the toast. Any other status shows a generic error toast.
        /// </summary>
        public async Task DodajInformacije(KreirajInformacijeRoditeljaRequestModel model)
        {
            string url = "saradnjasaroditeljima/kreiraj-informacije";
            ClientRequest request = new ClientRequest(url, Method.POST);
            request.AddBody(model);
            ClientResponse response = await request.ExecuteAsync();
            if (response.IsPostOk())
            {
                Toast.MakeText(global::Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.saradnja_sa_roditeljima_kreiraj_informacije_potvrda), ToastLength.Short).Show();
                OnDodajInformacije(this, new EventArgs());
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                //400 BadRequest
                string result = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(global::Android.App.Application.Context, result, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(global::Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.global_greska), ToastLength.Short).Show();
            }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag; DodajKlik keeps the current
    /// click handler so the next bind can detach it.
    /// </summary>
    public class InformacijeViewHolder : Java.Lang.Object
    {
        public ImageView Slika { get; set; }
        public TextView ImePrezime { get; set; }
        public Button DodajBtn { get; set; }
        public ListView InformacijeUcenika { get; set; }
        public EventHandler DodajKlik { get; set; }
    }
}
