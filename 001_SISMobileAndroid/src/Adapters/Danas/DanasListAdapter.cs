/*
 * Feeds a list of CasoviDashboardListModelItem entries to an Android list view, one row per item
 * showing its VrijemeOd and Predmet text. A row layout is inflated only when no recycled view is
 * offered. Its two TextViews are found once and kept in a DanasViewHolder on the view's Tag, so
 * later calls only rewrite the text. IsEnabled returns false for every position, so rows do not
 * react to taps.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Dashboard;

namespace SISMobileAndroid.Adapters.Danas
{
    public class DanasListAdapter : BaseAdapter<CasoviDashboardListModelItem>
    {
        public List<CasoviDashboardListModelItem> Items { get; set; }

        public DanasListAdapter(List<CasoviDashboardListModelItem> items)
        {
            Items = items;
        }

        public override CasoviDashboardListModelItem this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override bool IsEnabled(int position)
        {
            return false;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_danas, parent, false);
                var vrijeme = view.FindViewById<TextView>(Resource.Id.vrijemeOdDo_danas);
                var predmet = view.FindViewById<TextView>(Resource.Id.predmet_danas);

                view.Tag = new DanasViewHolder { Vrijeme = vrijeme, Predmet = predmet };
            }


            // A recycled convertView already carries the holder set in the branch above. The cast
            // therefore depends on every view handed back to this method having been built here.
            var holder = (DanasViewHolder)view.Tag;
            holder.Vrijeme.Text = Items[position].VrijemeOd;
            holder.Predmet.Text = Items[position].Predmet;

            return view;
        }
    }
}
