/*
 * Shows a list of parent-information records, each row with its note and date, and lets the user
 * edit a record in an alert dialog that has a date picker. GetView inflates a row or reuses one,
 * keeps the row's views in a view holder, and wires the row's edit button to open a dialog filled
 * from that record. A picked date comes back through OnDateSet, which updates the shared Datum and
 * datumText fields that the dialog's update button later reads. AzurirajInformacije posts the
 * edited record to the server and raises OnDodajInformacije when it succeeds. The otvorenDialog
 * and datePickerDialog flags stop a second edit dialog or date picker from opening while one is
 * already shown.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using Android.Graphics;
using Android.Support.V7.App;
using System.Collections.Generic;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Assets;
using Newtonsoft.Json;
using SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima;

namespace SISMobileAndroid.Adapters.SaradnjaSaRoditeljima
{
    public class InformacijeListItemAdapter : BaseAdapter<InformacijeRoditeljaModel>, DatePickerDialog.IOnDateSetListener
    {
        public List<InformacijeRoditeljaModel> Items { get; set; }
        public InformacijeRoditeljaListModelItem Ucenik { get; set; }
        /// <summary>
        /// True while a date picker is showing; the picker's dismiss handler sets it back to false.
        /// </summary>
        public bool datePickerDialog { get; set; }
        /// <summary>
        /// The date field of the edit dialog that is currently open; it is replaced each time a
        /// dialog opens and is written by OnDateSet.
        /// </summary>
        public EditText datumText { get; set; }
        /// <summary>
        /// The date chosen in the open edit dialog: it starts as the record's date, OnDateSet
        /// replaces it, and the update button sends it.
        /// </summary>
        DateTime Datum { get; set; }
        /// <summary>
        /// Set when an edit dialog opens and cleared by either dialog button, which are the only
        /// ways to close the dialog because it is not cancelable.
        /// </summary>
        private bool otvorenDialog = false;

        /// <summary>
        /// Raised after a successful update.
        /// </summary>
        public event EventHandler OnDodajInformacije;

        public InformacijeListItemAdapter(List<InformacijeRoditeljaModel> items, InformacijeRoditeljaListModelItem ucenik)
        {
            Items = items;
            Ucenik = ucenik;
        }

        public override InformacijeRoditeljaModel this[int position] => Items[position];

        public override int Count => Items.Count;

        /// <summary>
        /// Rows cannot be selected as list items, so all interaction goes through each row's edit
        /// button.
        /// </summary>
        public override bool IsEnabled(int position) => false;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null) // otherwise create a new one
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.informacije_item, parent, false);

                var komentarView = view.FindViewById<TextView>(Resource.Id.komentarText);
                var datumView = view.FindViewById<TextView>(Resource.Id.datumText);
                var izmjenaView = view.FindViewById<ImageButton>(Resource.Id.izmjenaBtn);

                // The holder keeps the looked-up views so that a reused row skips FindViewById.
                view.Tag = new InformacijeListItemViewHolder { Komentar = komentarView, Datum = datumView, IzmjenaBtn = izmjenaView };
            }

            var holder = (InformacijeListItemViewHolder)view.Tag;
            holder.Komentar.Text = Items[position].Zapisnik;
            holder.Datum.Text = Items[position].Datum.ToString("dd.MM.yyyy");
            // The button's tag holds the row's current position, so the click handler reads the
            // index from the sender and sees the new position when the row is reused.
            holder.IzmjenaBtn.Tag = position;
            // A handler is attached each time the row is bound, so a reused button can hold
            // several; the otvorenDialog check lets only the first of them open a dialog.
            holder.IzmjenaBtn.Click += (sender, e) => {

                if (!otvorenDialog)
                {
                    ImageButton button = (ImageButton)sender;
                    int indexInformacije = (int)button.Tag;
                    otvorenDialog = true;

                    LayoutInflater inflater = LayoutInflater.From(parent.Context);
                    View content = inflater.Inflate(Resource.Layout.customize_informacije_dialog_item, null);

                    Android.Support.V7.App.AlertDialog.Builder alertbuilder = new Android.Support.V7.App.AlertDialog.Builder(parent.Context);
                    alertbuilder.SetView(content);

                    TextView title = content.FindViewById<TextView>(Resource.Id.titleText);
                    title.Text = parent.Context.GetString(Resource.String.dodajInformacije);

                    TextView ucenikText = content.FindViewById<TextView>(Resource.Id.ucenikText);
                    ImageView slika = content.FindViewById<ImageView>(Resource.Id.slikaUcenika);
                    var datumText = content.FindViewById<EditText>(Resource.Id.datumText);
                    this.datumText = datumText;
                    // Starting from the stored date means the picker opens on that date, and the
                    // update sends it unchanged if the user picks no new one.
                    Datum = Items[indexInformacije].Datum;
                    datumText.Text = Items[indexInformacije].Datum.ToString("dd.MM.yyyy");

                    datumText.Touch += (ss, ee) =>
                    {
                        if (!datePickerDialog)
                        {
                            datePickerDialog = true;
                            // DatePickerDialog uses zero-based months, so March (3) is passed as
                            // 2; this adapter receives the chosen date in OnDateSet.
                            DatePickerDialog datePicker = new DatePickerDialog(parent.Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                            datePicker.DismissEvent += (p, r) =>
                            {
                                datePickerDialog = false;
                            };
                            datePicker.Show();
                        }
                    };

                    EditText komentar = content.FindViewById<EditText>(Resource.Id.komentarText);
                    ucenikText.Text = Ucenik.ImeIPrezime;
                    komentar.Text = Items[indexInformacije].Zapisnik;

                    // Because the dialog is not cancelable, the back key or a touch outside cannot
                    // close it while otvorenDialog stays true.
                    alertbuilder.SetCancelable(false)
                   .SetPositiveButton(parent.Context.GetString(Resource.String.azuriraj), (b, c) =>
                   {
                       otvorenDialog = false;

                       // Datum is sent in yyyy-MM-dd form, and the note is taken from the dialog's
                       // edit field when the button is pressed.
                       var model = new AzurirajInformacijeRoditeljaRequestModel
                       {
                           UcenikId = Ucenik.Id,
                           Datum = Datum.ToString("yyyy-MM-dd"),
                           Zapisnik = komentar.Text
                       };

                       // The record id comes from the index read when the dialog was opened.
                       AzurirajInformacije(model, Items[indexInformacije].Id);
                   })
                   .SetNegativeButton(parent.Context.GetString(Resource.String.odustani), (b, c) =>
                   {
                       otvorenDialog = false;
                       alertbuilder.Dispose();
                   });

                    var alert = alertbuilder.Create();
                    alert.Show();
                }
            };

            return view;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // The picker gives a zero-based month, so 0 becomes January; the field then shows the
            // culture's short date format instead of the dd.MM.yyyy used when the dialog opens.
            datumText.Text = new DateTime(year, month+1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        public void AzurirajInformacije(AzurirajInformacijeRoditeljaRequestModel model,int informacijeId)
        {
            // The record id goes in the URL path, and the body carries the student id, date and
            // note.
            string serviceURL = string.Format("saradnjasaroditeljima/azuriraj-informacije/{0}", informacijeId);
            ClientRequest call = new ClientRequest(serviceURL, RestSharp.Method.POST);
            call.AddBody(model);
            ClientResponse response = call.Execute();

            // There are three outcomes: success shows a confirmation and notifies listeners, a bad
            // request shows the server's message, and anything else shows a generic server error.
            if (response.IsPostOk())
            {
                Toast.MakeText(Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.informacijeUspjesnoAzurirane), ToastLength.Short).Show();
                OnDodajInformacije(this, new EventArgs());
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                // For a bad request the response body is read as a JSON string and shown as the
                // message.
                string message = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, message, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, Android.App.Application.Context.GetString(Resource.String.serverError), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// With a null id the image is left as it is; otherwise the profile image is fetched by id,
        /// rounded and set on the view.
        /// </summary>
        public async System.Threading.Tasks.Task PostaviSliku(int? slikaId, ImageView slika)
        {
            if (slikaId != null)
            {
                AvatarImage avatarImage = new AvatarImage();
                var image = await avatarImage.GetProfileImage((int)slikaId);
                var rounded = avatarImage.CreateRoundedBitmap(image);
                slika.SetImageBitmap(rounded);
            }

        }
    }
    /// <summary>
    /// The holder extends Java.Lang.Object so that it can be stored in View.Tag.
    /// </summary>
    public class InformacijeListItemViewHolder : Java.Lang.Object
    {
        public TextView Komentar { get; set; }
        public TextView Datum { get; set; }
        public ImageButton IzmjenaBtn { get; set; }
    }
}
