/*
 * Fills a grid with one cell per day, showing the day of the month and one small grey dot for each
 * lesson in that day's Casovi. Cells are recycled through a view holder kept in the view's Tag. On
 * every bind the dot container is emptied and rebuilt, so the dot count always matches the day now
 * in the cell. Dot size and spacing are given in dp and converted to pixels for the screen
 * density.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Dashboard;

namespace SISMobileAndroid.Adapters.SljedeceSedmice
{
    public class SljedeceSedmiceGridViewAdapter : BaseAdapter<Dan>
    {
        public List<Dan> Items { get; set; }
        public SljedeceSedmiceGridViewAdapter(List<Dan> items)
        {
            Items = items;
        }

        public override Dan this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Days are reached through the typed indexer; this untyped accessor gives null for every
        /// position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; // re-use an existing view, if one is available

            SljedeceSedmiceViewHolder holder;

            if (view == null) // otherwise create a new one
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sljedece_sedmice_grid_view, parent, false);
                var dan = view.FindViewById<LinearLayout>(Resource.Id.danLayout);
                var datum = view.FindViewById<TextView>(Resource.Id.datum);
                var casoviLinearLayout = view.FindViewById<LinearLayout>(Resource.Id.casoviLinearLayout);
                view.Tag = new SljedeceSedmiceViewHolder() { Dan = dan, Datum = datum, Casovi = casoviLinearLayout };
            }
            holder = (SljedeceSedmiceViewHolder)view.Tag;
            // "dd" gives a two-digit day of the month, so day 7 is shown as "07".
            holder.Datum.Text = Items[position].Datum.ToString("dd");

            // Existing dots are cleared first so that a reused cell does not keep them; dots are
            // rebuilt only for days with lessons.
            holder.Casovi.RemoveAllViews();
            if (Items[position].Casovi.Count > 0)
            {
                // 2dp -> margin 
                int margin = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, parent.Context.Resources.DisplayMetrics);

                // One LayoutParams object serves every dot of the cell, since all dots share the
                // same size and margins.
                var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent,
                                             ViewGroup.LayoutParams.WrapContent);
                layoutParams.LeftMargin = margin;
                layoutParams.RightMargin = margin;

                // 5dp -> height & width
                int widthHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, parent.Context.Resources.DisplayMetrics);

                layoutParams.Height = widthHeight;
                layoutParams.Width = widthHeight;

                // Only the number of lessons matters here: a day with three lessons gets three
                // identical dots.
                foreach (var cas in Items[position].Casovi)
                {
                    var dot = new ImageView(parent.Context);
                    dot.SetBackgroundResource(Resource.Drawable.ic_siva_tacka);
                    dot.LayoutParameters = layoutParams;
                    holder.Casovi.AddView(dot);
                }
            }
            return view;
        }
    }
    /// <summary>
    /// Derives from Java.Lang.Object so it can be stored in View.Tag; Dan is filled but not read by
    /// the adapter.
    /// </summary>
    public class SljedeceSedmiceViewHolder : Java.Lang.Object
    {
        public LinearLayout Dan { get; set; }
        public TextView Datum { get; set; }
        public LinearLayout Casovi { get; set; }
    }
}
