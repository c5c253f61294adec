/*
 * Lists a class's students, each row holding the student's name and a nested ListView of that
 * student's absences. Each bind builds a new IzostanciListItemAdapter for the nested list. It
 * forwards that adapter's processed-absence event through this adapter's own OnObradaIzostanka. It
 * then resizes the nested list with ListViewHelper, so the nested list sits inside the outer row.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using Android.Support.V7.Widget;
using SISMobileAndroid.Models.Response.Razredi;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Helpers;

namespace SISMobileAndroid.Adapters.Prisustvo.Razrednik
{
    public class IzostanciViewHolder : Java.Lang.Object
    {
        public ImageView Slika { get; set; }
        public TextView ImePrezime { get; set; }
        public ListView IzostanciUcenika { get; set; }
    }
    public class IzostanciAdapter : BaseAdapter<IzostanciRazredaListModelItem>
    {
        public List<IzostanciRazredaListModelItem> Items { get; set; }
        public RazredNastavnika Odjeljenje { get; set; }
        public List<SifarnikModel> RazloziIzostanka { get; set; }
        /// <summary>
        /// Raised after an absence in any student's nested list is processed. It is invoked without
        /// a null check, so a handler must be attached before the user can save an absence.
        /// </summary>
        public event EventHandler OnObradaIzostanka;

        public IzostanciAdapter(List<IzostanciRazredaListModelItem> items, RazredNastavnika odjeljenje, List<SifarnikModel> razloziIzostanka)
        {
            Items = items;
            Odjeljenje = odjeljenje;
            RazloziIzostanka = razloziIzostanka;
        }

        public override IzostanciRazredaListModelItem this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }
        /// <summary>
        /// Outer rows are not selectable; interaction happens only through the edit buttons in the
        /// nested rows.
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
            IzostanciViewHolder holder;
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_izostanci_ucenika, parent, false);
                TextView imePrezime = view.FindViewById<TextView>(Resource.Id.ListItem_ImePrezime);
                ImageView slika = view.FindViewById<ImageView>(Resource.Id.ListItem_Image);
                ListView izostanciUcenika = view.FindViewById<ListView>(Resource.Id.ListItem_Izostanci);

                view.Tag = new IzostanciViewHolder
                {
                    ImePrezime = imePrezime,
                    Slika = slika,
                    IzostanciUcenika = izostanciUcenika
                };
            }
            holder = (IzostanciViewHolder)view.Tag;
            holder.ImePrezime.Text = Items[position].PunoIme;
            
            // Because each bind creates a fresh child adapter, the forwarding handler below is
            // attached once per child adapter, even when the outer row is recycled. The child also
            // receives the shared reasons list and the whole student item, which it uses to count
            // absences on the same day.
            holder.IzostanciUcenika.Adapter = new IzostanciListItemAdapter(Items[position].Casovi, RazloziIzostanka, Items[position]);
            IzostanciListItemAdapter adapter = (IzostanciListItemAdapter)holder.IzostanciUcenika.Adapter;
            adapter.OnObradaIzostanka += (sender, e) =>
            {
                OnObradaIzostanka.Invoke(this, new EventArgs());
            };
            ListViewHelper.JustifyListViewHeightBasedOnChildren(holder.IzostanciUcenika);

            return view;
        }
    }
}
