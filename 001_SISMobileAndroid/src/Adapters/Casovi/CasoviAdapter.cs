/*
 * Binds a list of CasModel entries to list rows that show the start time, the subject and the
 * class section. It uses the view-holder pattern: a row is inflated and its three text views are
 * looked up only when the list offers no recycled view, and the holder is then kept in the row's
 * Tag. The adapter keeps the caller's list by reference, so Count and the indexer read that same
 * list.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Dashboard;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Casovi
{
    class CasoviAdapter : BaseAdapter<CasModel>
    {
        public List<CasModel> Items { get; set; }
        public CasoviAdapter(List<CasModel> items)
        {
            Items = items;
            
        }

        public override CasModel this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }
        /// <summary>
        /// Every row reports itself as disabled, so rows do not respond to taps.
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
            if(view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_Casovi, parent, false);
                var tvTime = view.FindViewById<TextView>(Resource.Id.txt_itemCas_Vrijeme);
                var tvPredmet = view.FindViewById<TextView>(Resource.Id.txt_itemCas_predmet);
                var tvOdjeljenje = view.FindViewById<TextView>(Resource.Id.txt_itemCas_odjeljenje);
                view.Tag = new CasoviViewHolder { Vrijeme = tvTime, Predmet = tvPredmet, Odjeljenje = tvOdjeljenje };
            }
            // A recycled row already carries its holder in Tag, so all three fields are
            // overwritten on every call.
            var holder = (CasoviViewHolder)view.Tag;
            holder.Vrijeme.Text = Items[position].VrijemeOd;
            holder.Predmet.Text = Items[position].Predmet;
            holder.Odjeljenje.Text = Items[position].Odjeljenje;
            return view;
        }
        
    }
}
