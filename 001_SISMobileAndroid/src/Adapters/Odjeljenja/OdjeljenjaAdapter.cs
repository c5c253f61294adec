/*
 * Shows the teacher's subject and class assignments, one row each, with subject, subject purpose,
 * class/section label and group. Subviews are looked up once per inflated row and kept in an
 * OdjeljenjaViewHolder in the view's Tag. Unlike the attendance and grade adapters, it does not
 * override IsEnabled, so rows stay clickable for the hosting list.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Razredi;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Odjeljenja
{
    class OdjeljenjaAdapter : BaseAdapter<RazredNastavnika>
    {
        /// <summary>
        /// Holds the caller's list by reference, so later changes to that list only appear after
        /// the list view asks for rows again.
        /// </summary>
        private List<RazredNastavnika> Items;
        public OdjeljenjaAdapter(List<RazredNastavnika> items)
        {
            Items = items;
        }
        public override RazredNastavnika this[int position]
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

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.single_odjeljenje_item, parent, false);
                TextView predmet = view.FindViewById<TextView>(Resource.Id.lblPredmet);
                TextView odjeljenje = view.FindViewById<TextView>(Resource.Id.lblOdjeljenje);
                TextView predmetSvrha = view.FindViewById<TextView>(Resource.Id.lblSvrhaPredmeta);
                TextView grupa = view.FindViewById<TextView>(Resource.Id.lblGrupa);
                grupa.Visibility = ViewStates.Gone;
                if (grupa != null)
                {
                    grupa.Visibility = ViewStates.Visible;
                }
                // The holder lets recycled rows skip the four FindViewById lookups.
                view.Tag = new OdjeljenjaViewHolder { Predmet = predmet, SvrhaPredmeta = predmetSvrha, Odjeljenje = odjeljenje, Grupa = grupa };
            }
            OdjeljenjaViewHolder holder = (OdjeljenjaViewHolder)view.Tag;

            // All four fields are rewritten on every call so a recycled row shows nothing left
            // over from its previous item.
            holder.Predmet.Text = Items[position].Predmet;
            holder.SvrhaPredmeta.Text = Items[position].SvrhaPredmeta;
            holder.Odjeljenje.Text = Items[position].RazredOdjeljenje;
            holder.Grupa.Text = Items[position].Grupa;

            return view;
        }
    }
}
