/*
 * Lists the pupils of a class with photo, name and a colored conduct badge. Each row's options
 * button opens a popup menu, and any item in it opens a dialog for grading the pupil's conduct.
 * OtvoriDialog first awaits the pupil's absence totals from UcitajIzostankeUcenika. It then fills
 * the name, photo, conduct-type spinner, date and comment. On Save it posts a VladanjeRequestModel
 * through UnesiVladanje, which raises OnIzmjenaVladanja on success. The date box shares Datum and
 * datumOcjeneText with a DatePickerDialog that reports through OnDateSet. The flags otvorenMenu,
 * otvorenDialog and datePickerDialog keep a second menu, dialog or picker from opening while one
 * is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Request.Vladanje;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Models.Response.Ucenici.Razrednik;

namespace SISMobileAndroid.Adapters.Ucenici
{
    public class UceniciAdapter : BaseAdapter<UcenikListModelItem>, DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// True while a popup menu is shown; the menu's DismissEvent resets it.
        /// </summary>
        bool otvorenMenu = false;
        /// <summary>
        /// Set as soon as OtvoriDialog starts and cleared only by the dialog's Save or Cancel
        /// button.
        /// </summary>
        public bool otvorenDialog { get; set; }

        public UceniciAdapter(List<UcenikListModelItem> items, RazredNastavnika odjeljenje, VrstaVladanjaListModel vrsteVladanja)
        {
            Items = items;
            Odjeljenje = odjeljenje;
            VrsteVladanja = vrsteVladanja;
        }

        public List<UcenikListModelItem> Items { get; set; }
        public RazredNastavnika Odjeljenje { get; set; }
        public bool datePickerDialog { get; set; }
        public EditText datumOcjeneText { get; set; }
        /// <summary>
        /// Date shown in the open dialog; it starts from the pupil's AktivanOd, or the current date
        /// when that is missing, and is sent on Save.
        /// </summary>
        private DateTime Datum { get; set; }
        public VrstaVladanjaListModel VrsteVladanja { get; set; }

        public event EventHandler OnIzmjenaVladanja;

        public override UcenikListModelItem this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Rows are not selectable as a whole; interaction goes through the options button.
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.fragment_odjeljenje_ucenik_item, parent, false);
                var name = view.FindViewById<TextView>(Resource.Id.txtIme);
                var image = view.FindViewById<ImageView>(Resource.Id.imgProfile);
                image.Tag = Items[position].Pozicija;
                var viseOpcijaBtn = view.FindViewById<ImageButton>(Resource.Id.viseOpcijaBtn);
                var vladanjeView = view.FindViewById<TextView>(Resource.Id.txtVladanje);
                view.Tag = new UceniciViewHolder() { ImePrezime = name, Slika = image, ViseOpcijaBtn = viseOpcijaBtn, Vladanje = vladanjeView };
            }
            UceniciViewHolder holder = (UceniciViewHolder)view.Tag;

            // A photo is shown only when the pupil has a SlikaId and a loaded bitmap; otherwise
            // the default avatar is set, so a recycled row does not keep the previous pupil's
            // photo.
            if (Items[position].SlikaId.HasValue && Items[position].Slika != null)
            {
                holder.Slika.SetImageBitmap(Items[position].Slika);
            }
            else
            {
                holder.Slika.SetImageResource(Resource.Drawable.avatar_default);
            }
            holder.ImePrezime.Text = Items[position].ImeIPrezime;
            // DajTag turns the stored conduct text into the badge label and background drawable.
            var vladanje = DajTag(Items[position].Vladanje);
            holder.Vladanje.Text = vladanje.Text;
            holder.Vladanje.SetBackgroundResource(vladanje.Boja);

            // The click handler reads the position from Tag, so it uses the pupil the button
            // currently shows.
            holder.ViseOpcijaBtn.Tag = position;
            holder.ViseOpcijaBtn.Click += (sender, r) =>
            {
                if (!otvorenMenu)
                {
                    otvorenMenu = true;
                    ImageButton button = (ImageButton)sender;
                    int pozicija = (int)button.Tag;

                    PopupMenu menu = new PopupMenu(parent.Context, holder.ViseOpcijaBtn);
                    menu.Inflate(Resource.Menu.course_row_menu);

                    // Every menu item opens the same conduct dialog; the chosen item is not
                    // inspected.
                    menu.MenuItemClick += async (p, e) =>
                    {
                        Toast.MakeText(Android.App.Application.Context, string.Format("Odabran item: {0}", pozicija), ToastLength.Short).Show();
                        await OtvoriDialog(parent, pozicija);
                    };
                    menu.DismissEvent += (s, e) =>
                    {
                        otvorenMenu = false;
                    };
                    menu.Show();
                }
            };

            return view;
        }

        /// <summary>
        /// The flag is set before the absences are awaited, so repeated taps during the load cannot
        /// open a second dialog.
        /// </summary>
        public async Task OtvoriDialog(ViewGroup parent, int pozicija)
        {
            if (!otvorenDialog)
            {
                otvorenDialog = true;
                LayoutInflater factory = LayoutInflater.From(parent.Context);
                // Inflated without a parent because the builder attaches the view to the dialog.
                View dialogView = factory.Inflate(Resource.Layout.dialog_ocjena_vladanja, null);
                var alertbuilder = new Android.Support.V7.App.AlertDialog.Builder(parent.Context);
                alertbuilder.SetView(dialogView);


                var imePrezime = dialogView.FindViewById<TextView>(Resource.Id.imePrezimeUcenika);
                var slika = dialogView.FindViewById<ImageView>(Resource.Id.imgProfile);
                // PostaviSliku loads the photo only into an image view tagged with the position.
                slika.Tag = pozicija;
                var ukupnoOpravdanih = dialogView.FindViewById<TextView>(Resource.Id.txtUkupnoOpravdanih);
                var ukupnoNeopravdanih = dialogView.FindViewById<TextView>(Resource.Id.txtUkupnoNeopravdanih);
                var ukupnoIzostanaka = dialogView.FindViewById<TextView>(Resource.Id.txtUkupnoIzostanaka);

                var datum = dialogView.FindViewById<EditText>(Resource.Id.datumText);

                var komentar = (EditText)dialogView.FindViewById(Resource.Id.komentarText);
                var spinnerVrstaOcjeneVladanja = dialogView.FindViewById<Spinner>(Resource.Id.vladanjeSpinner);

                // The dialog opens once the absences have arrived; a null result leaves the
                // absence fields as the layout defines them.
                var ucenikIzostanci = await UcitajIzostankeUcenika(Items[pozicija].Id);

                imePrezime.Text = Items[pozicija].ImeIPrezime;
                // The photo loads in the background while the dialog is built and shown; its task
                // is discarded, not awaited.
                _ = PostaviSliku(pozicija, slika);

                if (VrsteVladanja != null)
                {
                    // Spinner entries keep the order of VrsteVladanja.Items, so spinner position i
                    // matches item i.
                    List<string> optionslist = new List<string>();
                    foreach (var item in VrsteVladanja.Items)
                    {
                        optionslist.Add(item.NazivOcjena);
                    }

                    var dataAdapter = new ArrayAdapter<string>(parent.Context, Android.Resource.Layout.SimpleSpinnerItem, optionslist);
                    dataAdapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                    spinnerVrstaOcjeneVladanja.Adapter = dataAdapter;
                }

                if (ucenikIzostanci != null)
                {
                    ukupnoOpravdanih.Text = ucenikIzostanci.UkupnoOpravdanih.ToString();
                    ukupnoNeopravdanih.Text = ucenikIzostanci.UkupnoNeopravdanih.ToString();
                    // The total is the sum of both counts, for example 4 justified and 2
                    // unjustified give 6.
                    int ukupno = ucenikIzostanci.UkupnoOpravdanih + ucenikIzostanci.UkupnoNeopravdanih;
                    ukupnoIzostanaka.Text = ukupno.ToString();
                }


                Datum = Items[pozicija].AktivanOd == null ? DateTime.Now : Items[pozicija].AktivanOd.GetValueOrDefault();
                datumOcjeneText = datum;
                // Displayed in the current culture's short date format; OnDateSet uses the same
                // format.
                datum.Text = Datum.ToShortDateString();
                datum.Touch += (sender, e) =>
                    {
                        if (!datePickerDialog)
                        {
                            this.datePickerDialog = true;
                            // DatePickerDialog counts months from zero, so Datum.Month - 1 is
                            // passed and OnDateSet adds the 1 back.
                            DatePickerDialog datePicker = new DatePickerDialog(parent.Context, this, Datum.Year, Datum.Month - 1, Datum.Day);
                            datePicker.DismissEvent += (p, r) =>
                            {
                                this.datePickerDialog = false;
                            };
                            datePicker.Show();
                        }
                    };


                // The spinner lists NazivOcjena while this lookup matches on Naziv. If the grade
                // is not found, IndexOf returns -1. Without conduct types nothing is selected.
                if (Items[pozicija].Vladanje.Length > 0 && VrsteVladanja != null)
                {
                    int index = VrsteVladanja.Items.Select(x => x.Naziv).ToList().IndexOf(Items[pozicija].Vladanje);
                    spinnerVrstaOcjeneVladanja.SetSelection(index);
                }

                // An existing comment is filled in only when it is non-empty; otherwise the box
                // keeps the layout's content.
                if (Items[pozicija].Komentar != null && Items[pozicija].Komentar.Length > 0)
                {
                    komentar.Text = Items[pozicija].Komentar;
                }

                // The dialog cannot be dismissed by back or outside touch, because only its
                // buttons clear otvorenDialog.
                alertbuilder.SetCancelable(false)
                .SetPositiveButton(
                    "Spasi",
                    delegate
                    {
                        otvorenDialog = false;
                        // The selected spinner text is mapped back to its Id by NazivOcjena. If
                        // nothing matches, or there are no conduct types, the result is 0.
                        int odabranaVrstaVladanja = VrsteVladanja?.Items.Where(x => x.NazivOcjena == (string)spinnerVrstaOcjeneVladanja.SelectedItem).Select(x => x.Id).FirstOrDefault() ?? 0;
                        // The date goes to the server as yyyy-MM-dd, and the class id comes from
                        // Odjeljenje.
                        VladanjeRequestModel vladanje = new VladanjeRequestModel() { UcenikId = Items[pozicija].Id, RazredId = Odjeljenje.Id, VrstaVladanjaId = odabranaVrstaVladanja, Komentar = komentar.Text, Datum = Datum.ToString("yyyy-MM-dd") };
                        // The post is started without waiting for it; the toast and event come
                        // later from UnesiVladanje.
                        UnesiVladanje(vladanje);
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
        }

        /// <summary>
        /// Receives the picked date with a zero-based month, shows it in the box of the latest
        /// dialog and stores it in Datum for Save.
        /// </summary>
        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            datumOcjeneText.Text = new DateTime(year, month + 1, dayOfMonth).ToShortDateString();
            Datum = new DateTime(year, month + 1, dayOfMonth);
        }

        /// <summary>
        /// Requests the absence totals of one pupil within Odjeljenje. The decoded model is
        /// returned only when IsOkNotEmpty holds; any other response gives null, which OtvoriDialog
        /// treats as "leave the absence fields unchanged".
        /// </summary>
        public async Task<IzostanciRazredaListModelItem> UcitajIzostankeUcenika(int ucenikId)
        {
            string url = $"izostanci/razred/{Odjeljenje.Id}/ucenik/{ucenikId}";
            ClientRequest request = new ClientRequest(url, Method.GET);
            ClientResponse response = await request.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<IzostanciRazredaListModelItem>(response.Content);
            }
            return null;
        }

        /// <summary>
        /// Posts the conduct grade. Success shows a toast and raises OnIzmjenaVladanja so a
        /// listener can reload the list. A 400 response carries a JSON string that is decoded and
        /// shown as the toast. Any other status shows a generic failure toast.
        /// </summary>
        public async Task UnesiVladanje(VladanjeRequestModel model)
        {
            ClientRequest request = new ClientRequest("vladanje", Method.POST);
            request.AddBody(model);
            ClientResponse response = await request.ExecuteAsync();

            if (response.IsPostOk())
            {
                Toast.MakeText(Android.App.Application.Context, "Uspješno izmijenjeno vladanje", ToastLength.Short).Show();
                OnIzmjenaVladanja(this, new EventArgs());
            }
            else if (response.Status == ClientResponseStatus.BadRequest)
            {
                //400 BadRequest
                string result = JsonConvert.DeserializeObject<string>(response.Content);
                Toast.MakeText(Android.App.Application.Context, result, ToastLength.Short).Show();
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, "Greška pri izmjeni vladanja", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Loads the photo only when the pupil has a SlikaId and the image view is still tagged
        /// with this position; otherwise the default avatar is set. If the fetch yields no image,
        /// the view keeps what it already showed; a found image is rounded before display.
        /// </summary>
        public async Task PostaviSliku(int pozicija, ImageView slika)
        {
            if (Items[pozicija].SlikaId.HasValue && (int)slika.Tag == pozicija)
            {
                AvatarImage avatarImage = new AvatarImage();
                var image = await avatarImage.GetProfileImage(Items[pozicija].SlikaId.Value);
                if (image != null)
                {
                    var roundedImage = avatarImage.CreateRoundedBitmap(image);
                    slika.SetImageBitmap(roundedImage);
                }
            }
            else
            {
                slika.SetImageResource(Resource.Drawable.avatar_default);
            }
        }


        /// <summary>
        /// Matching is done on the lowercased text, so "Vrlo Dobro" and "vrlo dobro" give the same
        /// badge. Any text outside the five known grades, including an empty one, yields
        /// "Neobrađen" with the zadovoljava shape.
        /// </summary>
        public IzostanakTagModel DajTag(string tag)
        {
            switch (tag.ToLower())
            {
                case "primjerno":
                    return new IzostanakTagModel() { Text = "Primjerno", Boja = Resource.Drawable.shape_primjerno };
                case "vrlo dobro":
                    return new IzostanakTagModel() { Text = "Vrlo dobro", Boja = Resource.Drawable.shape_vrlo_dobro };
                case "dobro":
                    return new IzostanakTagModel() { Text = "Dobro", Boja = Resource.Drawable.shape_dobro };
                case "zadovoljava":
                    return new IzostanakTagModel() { Text = "Zadovoljava", Boja = Resource.Drawable.shape_zadovoljava };
                case "loše":
                    return new IzostanakTagModel() { Text = "Loše", Boja = Resource.Drawable.shape_lose };
                default:
                    return new IzostanakTagModel() { Text = "Neobrađen", Boja = Resource.Drawable.shape_zadovoljava };
            }
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag and reused when a row view is
    /// recycled.
    /// </summary>
    public class UceniciViewHolder : Java.Lang.Object
    {
        public ImageView Slika { get; set; }
        public TextView ImePrezime { get; set; }
        public TextView Vladanje { get; set; }
        public ImageButton ViseOpcijaBtn  { get; set; }

    }
}
