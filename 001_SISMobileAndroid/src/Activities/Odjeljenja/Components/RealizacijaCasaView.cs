/*
 * A compound view for recording how a lesson was taught. It shows the lesson's direction and
 * suggested teaching unit, lets several units be checked in a MultiSpinner, and offers a dialog
 * for adding a new unit on the server. Setting Smjer fills the texts and the spinner and resets
 * OdabraneMetodskeJedinice to the suggested unit. Checking spinner items rebuilds that list from
 * Smjer's filter list by position. The add dialog takes its topics from NastavneCjeline, which has
 * to be set first for topics to appear, and raises OnDodajMetodskuJedinicu after a successful
 * POST.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Support.V7.App;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Components;
using SISMobileAndroid.Models.Response.Casovi;
using Newtonsoft.Json;
using SISMobileAndroid.Models.Response.MetodskeJedinice;
using NastavneCjelineListModelItem = SISMobileAndroid.Models.Response.MetodskeJedinice.NastavneCjelineListModel.NastavneCjelineListModelItem;
using MetodskeJediniceListModelItem = SISMobileAndroid.Models.Response.Casovi.MetodskeJediniceListModel.MetodskeJediniceListModelItem;

namespace SISMobileAndroid.Activities.Odjeljenja.Components
{
    public class RealizacijaCasaView : LinearLayout
    {
        View view;

        TextView preporucenaMetodskaJedinica;
        TextView smjerTextView;
        MultiSpinner mSpinner;
        ImageButton dodajMetodskuJedinicuBtn;

        /// <summary>
        /// Topic last picked in the dialog's spinner. Dodaj leaves it set, so it carries into the
        /// next dialog; only Odustani clears it.
        /// </summary>
        NastavneCjelineListModelItem odabranaNastavnaCjelina;
        NastavneCjelineListModel nastavneCjeline;
        CasSmjerModelMobile smjer;

        public NastavneCjelineListModel NastavneCjeline
        {
            get => nastavneCjeline;
            set
            {
                nastavneCjeline = value;
            }
        }
        /// <summary>
        /// Units currently checked. Both the Smjer setter and the spinner handler replace this list
        /// rather than editing it, so a reference taken earlier keeps the old selection.
        /// </summary>
        public List<MetodskeJediniceListModelItem> OdabraneMetodskeJedinice { get; set; }

        public CasSmjerModelMobile Smjer
        {
            get => smjer;
            set
            {
                smjer = value;
                smjerTextView.Text = value?.Smjer;
                preporucenaMetodskaJedinica.Text = value?.MetodskeJediniceLista?.PreporucenaMetodskaJedinica?.Naziv;

                // Index of the suggested unit within the filter list. It is -1 when the suggested
                // unit is not in the list (none is then selected), and 0 when the list itself is
                // null.
                int idx = value?.MetodskeJediniceLista?.FilterLista?.Select(x => x.Id).ToList().IndexOf(value?.MetodskeJediniceLista?.PreporucenaMetodskaJedinica?.Id ?? 0) ?? 0;

                // Spinner items follow FilterLista order, and the selection handler relies on that
                // to map a position back to a unit. Example: filter ids 5, 8 and 9 with suggested
                // id 8 give idx 1, which pre-checks the second item. A suggested id of 4 gives -1
                // and an empty selection.
                mSpinner.SetItems(value?.MetodskeJediniceLista?.FilterLista?.Select(x => x.Naziv)?.ToList(), idx < 0 ? new int[0] : new[] { idx }, null);
                // The selection is rebuilt from scratch, so units picked for a previous value do
                // not carry over. With no suggested unit nothing is selected.
                OdabraneMetodskeJedinice = new List<MetodskeJediniceListModelItem>();
                if (value?.MetodskeJediniceLista?.PreporucenaMetodskaJedinica != null)
                    OdabraneMetodskeJedinice.Add(value.MetodskeJediniceLista.PreporucenaMetodskaJedinica);
            }
        }
        public event EventHandler OnDodajMetodskuJedinicu;

        public RealizacijaCasaView(Context context) : base(context)
        {
            Initialize();
        }

        public RealizacijaCasaView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public RealizacijaCasaView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }

        /// <summary>
        /// Runs from every constructor. The layout is inflated with this view as its root, and the
        /// selection starts as an empty list before Smjer is ever set.
        /// </summary>
        private void Initialize()
        {
            view = Inflate(Context, Resource.Layout.view_realizacijaCasa, this);

            preporucenaMetodskaJedinica = view.FindViewById<TextView>(Resource.Id.preporucenaMetodskaJedTw);
            smjerTextView = view.FindViewById<TextView>(Resource.Id.smjerCasaTw);
            mSpinner = view.FindViewById<MultiSpinner>(Resource.Id.odabirMetodskeJedinice);
            mSpinner.OnItemsSelected += MSpinner_OnItemsSelected;
            dodajMetodskuJedinicuBtn = view.FindViewById<ImageButton>(Resource.Id.btnDodajMetodskuJedinicu);
            dodajMetodskuJedinicuBtn.Click += DodajMetodskuJedinicuBtn_Click;
            OdabraneMetodskeJedinice = new List<MetodskeJediniceListModelItem>();
        }

        /// <summary>
        /// The handler gets one flag per spinner item. For flags true, false, true the list becomes
        /// FilterLista[0] and FilterLista[2]. It reads the current smjer, so Smjer has to be set
        /// before any items are checked.
        /// </summary>
        private void MSpinner_OnItemsSelected(object sender, EventArgs e)
        {
            var mspinner = sender as MultiSpinner;
            var odabrane = mspinner?.GetSelected();

            // ukloni prethodno selektovane
            OdabraneMetodskeJedinice = new List<MetodskeJediniceListModelItem>();

            // izdvoji nove
            for (int j = 0; j < odabrane.Length; j++)
            {
                if (odabrane[j])
                {
                    OdabraneMetodskeJedinice.Add(smjer.MetodskeJediniceLista.FilterLista[j]);
                }
            }
        }

        /// <summary>
        /// Each click inflates a new dialog layout and subscribes the handler on that fresh
        /// spinner.
        /// </summary>
        private void DodajMetodskuJedinicuBtn_Click(object sender, EventArgs e)
        {
            LayoutInflater inflater = LayoutInflater.From(Context);
            var alertlayout = inflater.Inflate(Resource.Layout.alert_dodajMetodskuJedinicu, null);
            var alertbuilder = new AlertDialog.Builder(Context);
            alertbuilder.SetView(alertlayout);

            var nazivMetodskeJedinice = alertlayout.FindViewById<EditText>(Resource.Id.nazivMetodskeJedinice);
            var spinner = alertlayout.FindViewById<Spinner>(Resource.Id.nastavnaCjelinaSpinner);

            // Without NastavneCjeline the topic spinner gets no items, so no topic can be chosen
            // in this dialog.
            if (nastavneCjeline != null)
            {
                var nastavneCjelineList = new List<string>();

                foreach (var nastavnaCjelina in nastavneCjeline.FilterLista)
                {
                    nastavneCjelineList.Add(nastavnaCjelina.Naziv);
                }

                spinner.ItemSelected += NastavnaCjelinaSpinner_ItemSelected;
                var adapter = new ArrayAdapter<string>(Context, Android.Resource.Layout.SimpleSpinnerItem, nastavneCjelineList);
                adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
                spinner.Adapter = adapter;
            }

            // The dialog is not cancelable, so it closes only through Dodaj or Odustani.
            alertbuilder.SetCancelable(false).SetPositiveButton("Dodaj", delegate
            {
                // The topic comes from the last spinner selection. The lesson-of-year number is
                // copied from the suggested unit, or 0 when there is none. With no topic selected
                // nothing is built, and DodajMetodskuJedinicu shows its error toast.
                var metodskaJedinica = odabranaNastavnaCjelina == null ? null : new MetodskeJediniceListModelItem
                {
                    NastavnaCjelinaId = odabranaNastavnaCjelina.Id,
                    NastavnaCjelina = odabranaNastavnaCjelina.Naziv,
                    Naziv = nazivMetodskeJedinice.Text,
                    CasGodine = smjer?.MetodskeJediniceLista?.PreporucenaMetodskaJedinica?.CasGodine ?? 0
                };

                // The task is discarded, so the dialog closes without waiting for the request. The
                // result shows only later, as a toast.
                _ = DodajMetodskuJedinicu(metodskaJedinica);
            })
            .SetNegativeButton("Odustani", delegate
            {
                // Clearing the topic means the next dialog starts with none picked.
                odabranaNastavnaCjelina = null;
                nazivMetodskeJedinice.Text = "";
                alertbuilder.Dispose();
            });

            var dialog = alertbuilder.Create();
            dialog.Show();
        }

        private void NastavnaCjelinaSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position matches FilterLista because the adapter was filled from that list in
            // the same order.
            odabranaNastavnaCjelina = nastavneCjeline.FilterLista[e.Position];
        }

        /// <summary>
        /// Posts the new unit to metodskejedinice/dodaj. The event and the success toast follow
        /// only when IsOkNotEmpty holds, and any other response ends without a message. A null unit
        /// only shows the error toast.
        /// </summary>
        private async Task DodajMetodskuJedinicu(MetodskeJediniceListModelItem metodskaJedinica)
        {
            if (metodskaJedinica != null)
            {
                var request = new ClientRequest("metodskejedinice/dodaj", RestSharp.Method.POST);
                request.AddBody(metodskaJedinica);

                ClientResponse response = await request.ExecuteAsync();
                if (response.IsOkNotEmpty())
                {
                    var metodskaJedinicaRaw = JsonConvert.DeserializeObject<MetodskeJediniceListModelItem>(response.Content);
                    OnDodajMetodskuJedinicu(this, new EventArgs());
                    Toast.MakeText(Context, "Uspješno ste dodali metodsku jedinicu", ToastLength.Short).Show();
                }
            }
            else
            {
                Toast.MakeText(Context, "Niste dobro unijeli podatke", ToastLength.Short).Show();
            }
        }
    }
}
