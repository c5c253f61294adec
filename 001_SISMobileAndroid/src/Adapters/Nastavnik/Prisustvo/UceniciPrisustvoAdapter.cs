/*
 * Shows one row per student, holding the student's name and a nested ListView of that student's
 * lesson periods. Each bind gives the nested list a new PrisustvoBtniAdapter over the student's
 * Izostanci list, so toggle taps update that student's model directly. The adapter is also
 * recorded in BtniAdapteri at the row's position, so the caller can get at each student's period
 * adapter. The nested list's height is then adjusted through ListViewHelper.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Adapters.Nastavnik.Prisustvo;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Request.Prisustvo;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Nastavnik.Prisustvo
{
    class UceniciPrisustvoAdapter : BaseAdapter<UcenikIzostanak>
    {
        public List<UcenikIzostanak> Items { get; set; }
        /// <summary>
        /// Its length is fixed at construction from Items.Count, and an entry stays null until
        /// GetView has bound that row at least once.
        /// </summary>
        public PrisustvoBtniAdapter[] BtniAdapteri { get; set; }
        public UceniciPrisustvoAdapter(List<UcenikIzostanak> items)
        {
            Items = items;
            BtniAdapteri = new PrisustvoBtniAdapter[Items.Count];
        }

        public override UcenikIzostanak this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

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
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_cas_prisustvo, parent, false);
                TextView ucenik = view.FindViewById<TextView>(Resource.Id.lblUcenik);
                ListView prisustvoListaButtona = view.FindViewById<ListView>(Resource.Id.PrisustvoListView);
                view.Tag = new UceniciPrisustvoViewHolder { Ucenik = ucenik, PrisustvoListaButtona = prisustvoListaButtona };
            }
            UceniciPrisustvoViewHolder holder = (UceniciPrisustvoViewHolder)view.Tag;
            holder.Ucenik.Text = Items[position].PunoIme;
            // A new adapter is created on every bind, so a recycled row never keeps the previous
            // student's periods.
            holder.PrisustvoListaButtona.Adapter = new PrisustvoBtniAdapter(Items[position].Izostanci);
            BtniAdapteri[position] = (PrisustvoBtniAdapter)holder.PrisustvoListaButtona.Adapter;
            // Called after the new adapter is set, so the helper works on this student's period
            // rows.
            ListViewHelper.JustifyListViewHeightBasedOnChildren(holder.PrisustvoListaButtona);

            return view;
        }
    }
    public class UceniciPrisustvoViewHolder : Java.Lang.Object
    {
        public TextView Ucenik { get; set; }
        public ListView PrisustvoListaButtona { get; set; }
    }
}
