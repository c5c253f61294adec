/*
 * Lists one student's absences and lets each one be processed through a dialog opened by the row's
 * edit button. The dialog shows the student's name and photo, the subject and date, excused and
 * unexcused toggles, an optional whole-day checkbox, a reason spinner filled from
 * RazloziIzostanka, and a comment field. Saving builds an ObradiIzostanakRequestModel and posts it
 * through ObradiIzostanak, which shows a toast and, on success, raises OnObradaIzostanka. The
 * otvorenDialog flag is set when a dialog opens and cleared by either dialog button, which keeps
 * more than one dialog from opening at once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Views;
using Android.Widget;
using Android.App;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Request.Prisustvo;
using SISMobileAndroid.Constants;
using Newtonsoft.Json;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Assets;
using System.Threading.Tasks;
using Android.Graphics;
using System.Linq;
using SISMobileAndroid.Models.Response;

namespace SISMobileAndroid.Adapters.Prisustvo.Razrednik
{
    public class IzostanciListItemHolder : Java.Lang.Object
    {
        public TextView Predmet { get; set; }
        public TextView Datum { get; set; }
        public ImageButton IzmjenaBtn { get; set; }
    }
    public class IzostanciListItemAdapter : BaseAdapter<UcenikPrisustvoCasuModel>
    {
        public List<UcenikPrisustvoCasuModel> Items { get; set; }
        public List<SifarnikModel> RazloziIzostanka { get; set; }
        public IzostanciRazredaListModelItem Ucenik { get; set; }
        public event EventHandler OnObradaIzostanka;

        /// <summary>
        /// Shared by every row of this adapter: while it is true, clicks on any edit button are
        /// ignored. Only the dialog's two buttons clear it, and the dialog is non-cancelable, so
        /// one of them runs before the dialog closes.
        /// </summary>
        bool otvorenDialog = false;
        public IzostanciListItemAdapter(List<UcenikPrisustvoCasuModel> items, List<SifarnikModel> razloziIzostanka,IzostanciRazredaListModelItem ucenik)
        {
            Items = items;
            RazloziIzostanka = razloziIzostanka;
            Ucenik = ucenik;
        }

        public override UcenikPrisustvoCasuModel this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }
        /// <summary>
        /// Rows are not selectable; only the edit button reacts.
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
            View view = convertView;
            IzostanciListItemHolder holder;
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_izostanak, parent, false);
                
                TextView predmet = view.FindViewById<TextView>(Resource.Id.predmet_tv);
                TextView datum = view.FindViewById <TextView>(Resource.Id.datum_tv);
                ImageButton izmjenaBtn = view.FindViewById<ImageButton>(Resource.Id.izmjena_button);
                view.Tag = new IzostanciListItemHolder
                {
                    Predmet = predmet,
                    Datum = datum,
                    IzmjenaBtn = izmjenaBtn
                };
            }
            holder = (IzostanciListItemHolder)view.Tag;
            holder.Predmet.Text = Items[position].Predmet;
            holder.Datum.Text = Items[position].DatumIzostanka.ToString("dd.MM.yyyy");
            // The button carries its position in Tag, so the click handler reads the index at
            // click time rather than from the closure.
            holder.IzmjenaBtn.Tag = position;
            // Each bind adds one more handler to this button, and a recycled row keeps the
            // handlers from earlier binds. All of them read the same Tag, and the first one to run
            // sets otvorenDialog, so the later ones return and only a single dialog opens.
            holder.IzmjenaBtn.Click += (sender, e) =>
            {
                if (otvorenDialog)
                    return;
                ImageButton s = (ImageButton)sender;
                otvorenDialog = true;
                int indexIzostanka = (int)s.Tag;

                LayoutInflater inflater = LayoutInflater.From(parent.Context);
                // Inflated with no parent because the dialog builder becomes its container.
                View alertView = inflater.Inflate(Resource.Layout.dialog_izostanak_obrada, null);
                Android.Support.V7.App.AlertDialog.Builder alertbuilder = new Android.Support.V7.App.AlertDialog.Builder(parent.Context);
                alertbuilder.SetView(alertView);

                TextView imePrezime = alertView.FindViewById<TextView>(Resource.Id.ListItem_ImePrezime);
                ImageView slikaKorisnika = alertView.FindViewById<ImageView>(Resource.Id.slika_korisnika);

                TextView nazivPredmeta = alertView.FindViewById<TextView>(Resource.Id.predmet_tv);
                TextView datumCasa = alertView.FindViewById<TextView>(Resource.Id.datum_tv);
                ToggleButton opravdanButton = alertView.FindViewById<ToggleButton>(Resource.Id.opravdan_btn);
                ToggleButton neopravdanButton = alertView.FindViewById<ToggleButton>(Resource.Id.neopravdan_btn);

                TextView ostaliIzostankiTv = alertView.FindViewById<TextView>(Resource.Id.ostali_izostanici_tv);
                CheckBox izoAlertCheckbox = alertView.FindViewById<CheckBox>(Resource.Id.svi_izostanci_dana_checkbox);
                Spinner razlogIzostankaSpinner = alertView.FindViewById<Spinner>(Resource.Id.razlog_izostanka_spinner);
                EditText komentar = alertView.FindViewById<EditText>(Resource.Id.komentar);

                // The toggle handlers below rewrite this label; it starts on the unexcused wording,
                // the status saved when neither toggle is pressed.
                izoAlertCheckbox.Text = "Postavi sve izostanke ovog dana na Neopravdan";

                // The two toggles act as a single choice: pressing one checks it, clears the
                // other, and switches the checkbox wording to the chosen status.
                opravdanButton.Click += (_, _) =>
                {
                    opravdanButton.Checked = true;
                    neopravdanButton.Checked = false;
                    izoAlertCheckbox.Text = "Postavi sve izostanke ovog dana na Opravdan";
                };

                neopravdanButton.Click += (_, _) =>
                {
                    opravdanButton.Checked = false;
                    neopravdanButton.Checked = true;
                    izoAlertCheckbox.Text = "Postavi sve izostanke ovog dana na Neopravdan";
                };

                imePrezime.Text = Ucenik.PunoIme;
                // Loads the photo without awaiting it. A student with no photo id leaves the image
                // view as the layout defines it.
                _ = PostaviSliku(Items[indexIzostanka].UcenikSlikaId, slikaKorisnika);

                nazivPredmeta.Text = Items[indexIzostanka].Predmet;
                datumCasa.Text = Items[indexIzostanka].DatumIzostanka.ToString("dd.MM.yyyy");

                // Counts the student's absences whose DatumIzostanka exactly equals this one's,
                // this one included. With three absences that day, the text reads 3 and the
                // whole-day checkbox appears. With only this one, both views are gone.
                int brojIzostanakaDana = Ucenik.Casovi.Where(x => x.DatumIzostanka == Items[indexIzostanka].DatumIzostanka).Count();

                if (brojIzostanakaDana > 1)
                {
                    ostaliIzostankiTv.Visibility = Android.Views.ViewStates.Visible;
                    izoAlertCheckbox.Visibility = Android.Views.ViewStates.Visible;
                    ostaliIzostankiTv.Text = brojIzostanakaDana.ToString();
                }
                else
                {
                    ostaliIzostankiTv.Visibility = Android.Views.ViewStates.Gone;
                    izoAlertCheckbox.Visibility = Android.Views.ViewStates.Gone;
                }

                // With no reasons list the spinner stays empty; otherwise it lists the reason
                // names in list order.
                if (RazloziIzostanka != null)
                {
                    List<string> listaRazloga = new List<string>();
                    foreach (var x in RazloziIzostanka)
                    {
                        listaRazloga.Add(x.Naziv);
                    }

                    var adapter = new ArrayAdapter<string>(parent.Context, Android.Resource.Layout.SimpleSpinnerItem, listaRazloga);
                    adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    razlogIzostankaSpinner.Adapter = adapter;
                }

                // Non-cancelable, so back or an outside tap cannot dismiss the dialog without
                // resetting otvorenDialog.
                alertbuilder.SetCancelable(false).SetPositiveButton("Spasi", async delegate
                {
                    otvorenDialog = false;
                    // Matches the reason back by name, so two reasons with the same name resolve
                    // to the first. With nothing selected no name matches and the id falls back to
                    // 0, as it does with no reasons list.
                    int razlogIzostankaId = RazloziIzostanka
                                                ?.Where(x => x.Naziv == (string)razlogIzostankaSpinner.SelectedItem)
                                                .Select(x => x.Id).FirstOrDefault() ?? 0;

                    // Only a checked excused toggle yields Opravdan. An untouched dialog saves
                    // Neopravdan, which matches the checkbox's initial wording.
                    StatusIzostanka status = opravdanButton.Checked ? StatusIzostanka.Opravdan : StatusIzostanka.Neopravdan;

                    ObradiIzostanakRequestModel requestModel = new ObradiIzostanakRequestModel
                    {
                        RazlogIzostankaId = razlogIzostankaId,
                        KomentarObrade = komentar.Text,
                        StatusIzostanka = status,
                        ObradiSveIzostankeDana = izoAlertCheckbox.Checked
                    };

                    // The class-hour id comes from the clicked item. The flag was cleared at the
                    // start of this handler, so another dialog can open while this request runs.
                    await ObradiIzostanak(requestModel, Items[indexIzostanka].CasId);
                }).SetNegativeButton(parent.Context.GetString(Resource.String.cancel), 
                    delegate { otvorenDialog = false; alertbuilder.Dispose(); });

                Android.Support.V7.App.AlertDialog alert = alertbuilder.Create();
                alert.Show();
                
            };
            return view;
        }

        /// <summary>
        /// Posts the model to a path built from the student's UcenikId and the class-hour id.
        /// Success shows a confirmation toast and raises OnObradaIzostanka, which IzostanciAdapter
        /// forwards; it is invoked without a null check, so a handler must be attached. A
        /// BadRequest body is read as a JSON string and shown as the toast text. Any other failure
        /// shows a generic error toast.
        /// </summary>
        public async Task ObradiIzostanak(ObradiIzostanakRequestModel model, int casId)
        {
            string path = $"izostanci/ucenikId/{Ucenik.UcenikId}/casId/{casId}";
            var request = new Auth.ClientRequest(path, RestSharp.Method.POST);
            request.AddBody(model);
            Auth.ClientResponse response = await request.ExecuteAsync();

            if (response.IsPostOk())
            {
                 Toast.MakeText(Application.Context, "Uspješno obrađen izostanak", ToastLength.Short).Show();
                OnObradaIzostanka.Invoke(this, new EventArgs());
            }
            else
            {
                if (response.Status == ClientResponseStatus.BadRequest)
                {
                    var message = JsonConvert.DeserializeObject<string>(response.Content);
                    Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
                }
                else
                {
                    Toast.MakeText(Application.Context, "Greška pri obradi izostanka", ToastLength.Short).Show();
                }
            }
        }
        /// <summary>
        /// Does nothing when slikaId is null. Otherwise it downloads the photo, rounds it and sets
        /// it on the given view, whether or not that view's dialog is still open.
        /// </summary>
        public async Task PostaviSliku(int? slikaId, ImageView slika)
        {
            if (slikaId.HasValue)
            {
                AvatarImage avatarImage = new AvatarImage();
                var photo = await avatarImage.GetProfileImage(slikaId.Value);
                var rounded = avatarImage.CreateRoundedBitmap(photo);

                slika.SetImageBitmap(rounded);
            }
        }
    }
}
