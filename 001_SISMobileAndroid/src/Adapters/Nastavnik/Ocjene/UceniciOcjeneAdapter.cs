/*
 * Shows a teacher's class list for one subject, one row per pupil, with the pupil's grades and
 * either the running average or the final grade for the chosen half-year, and lets the teacher add
 * a grade through a dialog. GetView binds each row and wires its button to build the dialog. The
 * dialog's positive button assembles a request and passes it to UnesiOcjenu, which posts it, adds
 * the returned grade to the pupil's list, refreshes the rows and raises OnUnosOcjene. The date
 * shown in the dialog is shared with OnDateSet through the Datum and datumOcjeneText members, and
 * two flags keep at most one grade dialog and one date picker open at a time.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.Ocjene;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Ocjene;
using SISMobileAndroid.Models.Response.Razredi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SISMobileAndroid.Adapters.Nastavnik.Ocjene
{
    /// <summary>
    /// Also acts as the date picker's listener, so the picked date arrives in this adapter's
    /// OnDateSet rather than in the dialog code.
    /// </summary>
    public class UceniciOcjeneAdapter : BaseAdapter<UcenikOcjeneUDnevnikuModel>, DatePickerDialog.IOnDateSetListener
    {
        private IBtnClickListener mClickListener;
        public List<UcenikOcjeneUDnevnikuModel> Items { get; set; }
        /// <summary>
        /// Modules of the subject; GetView reads its Count when the dialog opens, so it must not be
        /// null.
        /// </summary>
        public List<PredmetSemestraModulModel> moduli { get; set; }
        /// <summary>
        /// Index into each pupil's Polugodista.Items, used both for display and for saving a new
        /// grade.
        /// </summary>
        public int Polugodiste { get; set; }
        public List<SifarnikModel> VrsteOcjena { get; set; }
        /// <summary>
        /// Set while the grade dialog is open; both dialog buttons clear it again.
        /// </summary>
        public bool otvorenDialog { get; set; } = false;
        /// <summary>
        /// Set while a date picker is showing, so a touch arriving while a picker is already up
        /// opens no second one.
        /// </summary>
        public bool datePickerDialog { get; set; } = false;
        /// <summary>
        /// The date field of the dialog that is currently open, kept here so OnDateSet can write
        /// into it.
        /// </summary>
        public EditText datumOcjeneText { get; set; }
        /// <summary>
        /// Date of the grade being entered: reset to now when a dialog opens, replaced by
        /// OnDateSet, read by the positive button.
        /// </summary>
        private DateTime Datum { get; set; }

        public RazredNastavnika Odjeljenje { get; set; }

        /// <summary>
        /// Holds the grade returned by the last successful save.
        /// </summary>
        public OcjenaUDnevnikuModel Ocjene { get; set; }

        /// <summary>
        /// Raised after a grade has been saved and the rows refreshed.
        /// </summary>
        public event EventHandler OnUnosOcjene;
        private ListView listaOcjena;

        public UceniciOcjeneAdapter(List<UcenikOcjeneUDnevnikuModel> items, int polugodiste, List<SifarnikModel> vrsteOcjena, RazredNastavnika odjeljenje, EventHandler OnUnosOcjene, List<PredmetSemestraModulModel> moduli)
        {
            Items = items;
            Polugodiste = polugodiste;
            VrsteOcjena = vrsteOcjena;
            Odjeljenje = odjeljenje;
            this.OnUnosOcjene = OnUnosOcjene;
            this.moduli = moduli;
        }

        public override UcenikOcjeneUDnevnikuModel this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Rows cannot be selected as list items; only the button inside each row reacts to taps.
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
            var view = convertView;
            // A new row is inflated only when there is no recycled view; its child views are
            // looked up once and kept in a holder on the view's Tag.
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context)
                  .Inflate(Resource.Layout.UceniciOcjeneUnosLayout, parent, false);

                var imePrezimeUcenika = view.FindViewById<TextView>(Resource.Id.imePrezimeUcenika);
                var slikaUcenika = view.FindViewById<ImageView>(Resource.Id.slikaUcenika);
                var ocjeneLista = view.FindViewById<ListView>(Resource.Id.ocjeneLista);
                var prosjekOcjenaText = view.FindViewById<TextView>(Resource.Id.prosjekOcjenaText);
                var prosjekOcjena = view.FindViewById<TextView>(Resource.Id.prosjekOcjena);
                var nemaOcjenaText = view.FindViewById<TextView>(Resource.Id.nemaOcjenaText);
                var unesiOcjenuBtn = view.FindViewById<Button>(Resource.Id.unesiOcjenuBtn);
                view.Tag = new UceniciOcjeneViewHolder()
                {
                    Slika = slikaUcenika,
                    ImePrezime = imePrezimeUcenika,
                    OcjeneLista = ocjeneLista,
                    ProsjekOcjena = prosjekOcjena,
                    ProsjekOcjenaText = prosjekOcjenaText,
                    UnesiOcjenuBtn = unesiOcjenuBtn,
                    NemaOcjenaText = nemaOcjenaText
                };
            }
            // Recycled and new rows alike are bound through the holder from here on.
            var holder = (UceniciOcjeneViewHolder)view.Tag;

            holder.ImePrezime.Text = Items[position].ImePrezime;
            // The downloaded bitmap is used only when the pupil has both an image id and a loaded
            // bitmap; otherwise the default avatar is set, which also clears an image left by a
            // recycled row.
            if (Items[position].SlikaId.HasValue && Items[position].Slika != null)
            {
                holder.Slika.SetImageBitmap(Items[position].Slika);
            }
            else
            {
                holder.Slika.SetImageResource(Resource.Drawable.icon_default_avatar);
            }

            // Polugodiste is used directly as a list index, so it must lie within the pupil's
            // half-year list.
            PoligodistaUDnevnikuModel odabranoPolugodiste = Items[position].Polugodista.Items[Polugodiste];

            //provjeri da li ima zakljucn ocjenu u odabranom polugodistu
            if(odabranoPolugodiste.ZakljucnaOcjena == null)
            {
                // No final grade yet: show the average (empty text when it is null) and allow new
                // grades.
                holder.ProsjekOcjenaText.Text = parent.Context.GetString(Resource.String.uceniciOcjene_Prosjek);
                holder.ProsjekOcjena.Text = Items[position].AritmetickaSredina != null ? Items[position].AritmetickaSredina.ToString() : "";

                holder.UnesiOcjenuBtn.Visibility = ViewStates.Visible;
            }
            else
            {
                // With a final grade the add button is hidden, so no new grade can be entered for
                // this half-year.
                holder.ProsjekOcjenaText.Text = parent.Context.GetString(Resource.String.uceniciOcjene_ZakljucnaOcjena);
                holder.ProsjekOcjena.Text = odabranoPolugodiste?.ZakljucnaOcjena?.Ocjena != null ? odabranoPolugodiste.ZakljucnaOcjena.Ocjena.ToString() : "";

                holder.UnesiOcjenuBtn.Visibility = ViewStates.Gone;

            }

            // Runs after the average/final text is set and can hide that text again: a pupil with
            // no grades in the half-year shows only the empty-list message.
            if (Items[position].Polugodista.Items[Polugodiste].Ocjene.Items.Count > 0)
            {
                holder.NemaOcjenaText.Visibility = ViewStates.Gone;
                holder.OcjeneLista.Visibility = ViewStates.Visible;

                holder.ProsjekOcjena.Visibility = ViewStates.Visible;
                holder.ProsjekOcjenaText.Visibility = ViewStates.Visible;

                // A fresh inner adapter is built on every bind, so a recycled row never shows
                // another pupil's grades.
                holder.OcjeneLista.Adapter = new OcjeneUcenikaAdapter(Items[position].Polugodista.Items[Polugodiste].Ocjene.Items);
                ListViewHelper.JustifyListViewHeightBasedOnChildren(holder.OcjeneLista);
            }
            else
            {
                holder.NemaOcjenaText.Visibility = ViewStates.Visible;
                holder.OcjeneLista.Visibility = ViewStates.Gone;

                holder.ProsjekOcjena.Visibility = ViewStates.Gone;
                holder.ProsjekOcjenaText.Visibility = ViewStates.Gone;
            }

            //manipulisanje dugmetom za unos ocjene
            // A recycled row's button keeps the handlers of earlier binds, and the oldest opens
            // the dialog; so the handler reads the pupil (the button's Tag) and the pupil's
            // half-year when tapped, not from this bind.
            holder.UnesiOcjenuBtn.Tag = position;
            // The handler captures parent for its Context and reads the pupil index from the
            // button's Tag.
            holder.UnesiOcjenuBtn.Click += (sender, e) =>
            {
                // Several accumulated handlers can fire for one tap; the first sets the flag and
                // the rest skip, so one tap opens one dialog.
                if (otvorenDialog == false)
                {
                    var btn = (Button)sender;
                    int indexUcenika = (int)btn.Tag;
                    otvorenDialog = true;

                    var inflater = LayoutInflater.From(parent.Context);
                    var dialogView = inflater.Inflate(Resource.Layout.OcjenaUnosDialogLayout, null);

                    var alertbuilder = new Android.Support.V7.App.AlertDialog.Builder(parent.Context);
                    alertbuilder.SetView(dialogView);

                    var imePrezime = dialogView.FindViewById<TextView>(Resource.Id.imePrezimeUcenika);
                    var slika = dialogView.FindViewById<ImageView>(Resource.Id.slikaUcenika);
                    var opisnaOcjenaCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.opisnaOcjenaCheckbox);
                    var pocetnaProvjeraCheckbox = dialogView.FindViewById<CheckBox>(Resource.Id.pocetnaProvjeraCheckbox);
                    var opisnaOcjenaText = dialogView.FindViewById<EditText>(Resource.Id.opisnaOcjenaText);
                    var ocjeneLayout = dialogView.FindViewById<LinearLayout>(Resource.Id.ocjeneLayout);
                    var ocjenaModul = dialogView.FindViewById<Spinner>(Resource.Id.ocjenaModul);
                    var labelaSpinnerModuli = dialogView.FindViewById<TextView>(Resource.Id.ocjenaModuluLable);

                    var jedanToggleButton = dialogView.FindViewById<ToggleButton>(Resource.Id.jedanToggleButton);
                    var dvaToggleButton = dialogView.FindViewById<ToggleButton>(Resource.Id.dvaToggleButton);
                    var triToggleButton = dialogView.FindViewById<ToggleButton>(Resource.Id.triToggleButton);
                    var cetiriToggleButton = dialogView.FindViewById<ToggleButton>(Resource.Id.cetiriToggleButton);
                    var petToggleButton = dialogView.FindViewById<ToggleButton>(Resource.Id.petToggleButton);

                    // Defaults to 1, so a grade of 1 is sent if no toggle is pressed; each toggle
                    // below clears the other four, making the five act as a single choice.
                    int ocjena = 1;
                    jedanToggleButton.Click += (object s1, EventArgs e1) =>
                    {
                        jedanToggleButton.Checked = true;
                        dvaToggleButton.Checked = false;
                        triToggleButton.Checked = false;
                        cetiriToggleButton.Checked = false;
                        petToggleButton.Checked = false;
                        ocjena = 1;
                    };
                    dvaToggleButton.Click += (object s2, EventArgs e2) =>
                    {
                        jedanToggleButton.Checked = false;
                        dvaToggleButton.Checked = true;
                        triToggleButton.Checked = false;
                        cetiriToggleButton.Checked = false;
                        petToggleButton.Checked = false;
                        ocjena = 2;
                    };
                    triToggleButton.Click += (object s3, EventArgs e3) =>
                    {
                        jedanToggleButton.Checked = false;
                        dvaToggleButton.Checked = false;
                        triToggleButton.Checked = true;
                        cetiriToggleButton.Checked = false;
                        petToggleButton.Checked = false;
                        ocjena = 3;
                    };
                    cetiriToggleButton.Click += (object s4, EventArgs e4) =>
                    {
                        jedanToggleButton.Checked = false;
                        dvaToggleButton.Checked = false;
                        triToggleButton.Checked = false;
                        cetiriToggleButton.Checked = true;
                        petToggleButton.Checked = false;
                        ocjena = 4;
                    };
                    petToggleButton.Click += (object s5, EventArgs e5) =>
                    {
                        jedanToggleButton.Checked = false;
                        dvaToggleButton.Checked = false;
                        triToggleButton.Checked = false;
                        cetiriToggleButton.Checked = false;
                        petToggleButton.Checked = true;
                        ocjena = 5;
                    };

                    imePrezime.Text = Items[indexUcenika].ImePrezime;
                    // Fire-and-forget: the dialog is shown at once and the image appears when the
                    // download finishes; with no image id the layout's own image stays.
                    _= PostaviSliku(Items[indexUcenika].SlikaId, slika);

                    //ako nema modula na predmetu, ne prikazuj dropdown za module
                    ocjenaModul.Visibility = ViewStates.Gone;
                    labelaSpinnerModuli.Visibility = ViewStates.Gone;

                    // Each new dialog starts from the current date; a date picked in an earlier
                    // dialog is not carried over.
                    Datum = DateTime.Now;
                    var datumOcjene = dialogView.FindViewById<EditText>(Resource.Id.datumOcjeneText);
                    datumOcjeneText = datumOcjene;
                    datumOcjene.Text = DateTime.Now.ToShortDateString();
                    datumOcjene.Touch += (object touchSender, View.TouchEventArgs touchArgs) =>
                    {
                        if (datePickerDialog == false)
                        {
                            datePickerDialog = true;
                            DatePickerDialog datePicker = new DatePickerDialog(
                             parent.Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                            // Dismissal clears the flag, whether a date was set or the picker was
                            // cancelled, so the field can open a picker again.
                            datePicker.DismissEvent += (p, r) =>
                            {
                                this.datePickerDialog = false;
                            };
                            datePicker.Show();
                        }
                    };

                    var komentar = dialogView.FindViewById<EditText>(Resource.Id.komentarText);
                    var spinnerVrstaOcjene = dialogView.FindViewById<Spinner>(Resource.Id.spinnerVrstaOcjene);
                    // Hidden to match the unchecked descriptive-grade box; the checkbox handler
                    // swaps it with the numeric buttons.
                    opisnaOcjenaText.Visibility = ViewStates.Gone;

                    // Only visibility changes: the request still carries both the numeric grade
                    // and the descriptive text, with the checkbox state telling which applies.
                    opisnaOcjenaCheckbox.CheckedChange += (object checkSender, CompoundButton.CheckedChangeEventArgs checkArgs) =>
                    {
                        if (checkArgs.IsChecked)
                        {
                            opisnaOcjenaText.Visibility = ViewStates.Visible;
                            ocjeneLayout.Visibility = ViewStates.Gone;
                        }
                        else
                        {
                            opisnaOcjenaText.Visibility = ViewStates.Gone;
                            ocjeneLayout.Visibility = ViewStates.Visible;
                        }

                    };

                    // The spinner holds display names only, in VrsteOcjena order; the positive
                    // button recovers the id by matching that name.
                    if (VrsteOcjena != null)
                    {
                        var vrsteOcjena = new List<string>();

                        foreach (var vrsta in VrsteOcjena)
                        {
                            vrsteOcjena.Add(vrsta.Naziv);
                        }
                        var adapter = new ArrayAdapter<string>(parent.Context, Android.Resource.Layout.SimpleSpinnerItem, vrsteOcjena);
                        adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        spinnerVrstaOcjene.Adapter = adapter;
                    }

                    //AKO DISCIPLINA IMA MODULE
                    if (moduli.Count != 0)
                    {
                        // Shown only when the subject has modules; otherwise the spinner stays
                        // hidden and empty, so no module id is sent.
                        ocjenaModul.Visibility = ViewStates.Visible;
                        labelaSpinnerModuli.Visibility = ViewStates.Visible;

                        var moduliOptions = new List<string>();

                        foreach (var modul in moduli)
                        {
                            moduliOptions.Add(modul.NazivModula);
                        }

                        var adapter = new ArrayAdapter<string>(parent.Context, Android.Resource.Layout.SimpleSpinnerItem, moduliOptions);
                        adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                        ocjenaModul.Adapter = adapter;
                    }


                    // The dialog cannot be dismissed by back or outside taps, so it closes only
                    // through the two buttons, and both reset otvorenDialog; otherwise the flag
                    // could stay set and block further dialogs.
                    alertbuilder
                      .SetCancelable(false)
                      .SetPositiveButton(parent.Context.GetString(Resource.String.Potvrdi), (b, c) =>
                      {
                          otvorenDialog = false;
                          // The grade type is matched back by its display name. With no match,
                          // FirstOrDefault yields 0, as it does when VrsteOcjena is null.
                          int vrstaOcjeneId = VrsteOcjena?.Where(x => x.Naziv == (string)spinnerVrstaOcjene.SelectedItem).Select(x => x.Id).FirstOrDefault() ?? 0;

                          // FirstOrDefault gives 0 when no module name matches, for example when
                          // the subject has no modules and SelectedItem is null; the next line
                          // turns that 0 into null.
                          int? modulId = moduli.Where(x => x.NazivModula == (string)ocjenaModul.SelectedItem).Select(x => x.Id).FirstOrDefault();
                          modulId = modulId == 0 ? null : modulId;

                          // The date is sent as Datum.Date, so the time part is always zero, as in
                          // "...T00:00:00.000Z", with Z written as a literal character. An empty
                          // comment becomes null, and the half-year id and pupil id come from the
                          // row tapped.
                          var request = new KreirajOcjenuUDnevnikuRequestModel()
                          {
                              DaLiOpisnaOcjena = opisnaOcjenaCheckbox.Checked,
                              Datum = this.Datum.Date.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                              Komentar = (komentar.Text == "" ? null : komentar.Text),
                              Ocjena = ocjena,
                              OpisnaOcjena = opisnaOcjenaText.Text,
                              PocetnaProvjera = pocetnaProvjeraCheckbox.Checked,
                              PredmetId = Odjeljenje.PredmetId,
                              SemestarId = Items[indexUcenika].Polugodista.Items[Polugodiste].Id,
                              VrstaOcjeneUDnevnikuId = vrstaOcjeneId,
                              SvrhaPredmetaId = Odjeljenje.SvrhaPredmetaId,
                              UcenikId = Items[indexUcenika].Id,
                              PredmetSemestraModulId = modulId
                          };

                          // The list passed in is the pupil's own grade list for this half-year;
                          // the returned list is not used.
                          this.UnesiOcjenu(request, Items[indexUcenika].Polugodista.Items[Polugodiste].Ocjene.Items, Polugodiste);
                      })
                     .SetNegativeButton(parent.Context.GetString(Resource.String.Odustani), (b, c) =>
                     {
                         // Cancelling discards the input; nothing is sent.
                         otvorenDialog = false;

                         opisnaOcjenaText.Text = "";
                         alertbuilder.Dispose();
                     });

                    Android.Support.V7.App.AlertDialog alert = alertbuilder.Create();

                    alert.Show();
                }
            };

            return view;

        }

        /// <summary>
        /// Month arrives zero-based, so month + 1 gives the calendar month; both the visible text
        /// and Datum, which the positive button reads, are updated.
        /// </summary>
        public void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth)
        {
            datumOcjeneText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        /// <summary>
        /// Does nothing when slikaId is null; otherwise loads the profile image, rounds it and puts
        /// it into the given view.
        /// </summary>
        public async Task PostaviSliku(int? slikaId, ImageView slika)
        {

            if(slikaId != null)
            {
                var avatarImage = new AvatarImage();

                Bitmap bitmap = await avatarImage.GetProfileImage(slikaId.Value);
                var bitmapSmall = avatarImage.CreateRoundedBitmap(bitmap);

                slika.SetImageBitmap(bitmapSmall);
            }
        }

        /// <summary>
        /// Posts the new grade. On an OK, non-empty response it adds the returned grade to the
        /// matching pupil and refreshes. On BadRequest the body is read as a JSON string and shown
        /// as the message. Any other outcome shows a generic failure toast. It returns the list it
        /// was given.
        /// </summary>
        [Obsolete]
        public List<OcjenaUDnevnikuModel> UnesiOcjenu(KreirajOcjenuUDnevnikuRequestModel model, List<OcjenaUDnevnikuModel> ocjene, int polugodiste)
        {
            var request = new ClientRequest("ocjeneudnevniku/", RestSharp.Method.POST);
            request.AddBody(model);
            var response = request.Execute();
            if (response.IsOkNotEmpty())
            {
                Toast.MakeText(global::Android.App.Application.Context, global::Android.App.Application.Context.GetString(Resource.String.registrujZakljucenUnos_Success), ToastLength.Short).Show();

                // The server's copy of the created grade is what gets added, not the request
                // model.
                Ocjene = JsonConvert.DeserializeObject<OcjenaUDnevnikuModel>(response.Content);

                // The loop runs over a ToArray copy. The pupil's row receives the new grade in
                // half-year polugodiste, also when it held no grade there yet.
                foreach (var item in Items.ToArray())
                {
                    if (item.Id == Ocjene.UcenikId)
                    {
                        item.Polugodista.Items[polugodiste].Ocjene.Items.Add(Ocjene);
                    }
                }

                // Rebinding shows the new grade; a pupil who had none now gets the grade list and
                // average instead of the empty-list message.
                NotifyDataSetChanged();
                OnUnosOcjene?.Invoke(this, new EventArgs());
            }
            //slucaj ako je datumOcjene prije datuma zakljucavanja
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                var error = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(global::Android.App.Application.Context, error, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(global::Android.App.Application.Context, global::Android.App.Application.Context.GetString(Resource.String.registrujZakljucenUnos_Failed), ToastLength.Short).Show();
            }

            return ocjene;
        }
    }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in a view's Tag.
        /// </summary>
        public class UceniciOcjeneViewHolder : Java.Lang.Object
        {
            public ImageView Slika { get; set; }
            public TextView ImePrezime { get; set; }
            public ListView OcjeneLista { get; set; }
            public TextView ProsjekOcjena { get; set; }
            public TextView ProsjekOcjenaText { get; set; }
            public TextView NemaOcjenaText { get; set; }
            public Button UnesiOcjenuBtn { get; set; }
        }

}
