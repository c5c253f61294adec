/*
 * Shows one row per lesson period, with its start time and a pair of present/absent toggle
 * buttons. Each tap writes the chosen StatusPrisustva straight into the matching Items entry, so
 * the caller reads the teacher's edits from that same list. The click handlers also set both
 * buttons' Checked state, which keeps the pair mutually exclusive.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Models.Request.Prisustvo;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Nastavnik.Prisustvo
{
    class PrisustvoBtniAdapter : BaseAdapter<UcenikIzostanakCas>
    {
        /// <summary>
        /// These are the same objects the caller passed in, and taps change their StatusPrisustva
        /// in place.
        /// </summary>
        public List<UcenikIzostanakCas> Items { get; set; }
        public PrisustvoBtniAdapter(List<UcenikIzostanakCas> items)
        {
            Items = items;
        }

        public override UcenikIzostanakCas this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override bool IsEnabled(int position)
        {
            // Rows are disabled so that only the two toggle buttons react to touch, not the row
            // itself.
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cas_item_prisustvo, parent, false);

                TextView vrijeme = view.FindViewById<TextView>(Resource.Id.lblVrijeme);
                ToggleButton prisutan = view.FindViewById<ToggleButton>(Resource.Id.prisutanBtn);
                ToggleButton odsutan = view.FindViewById<ToggleButton>(Resource.Id.odsutanBtn);

                view.Tag = new PrisustvoBtniViewHolder { Vrijeme = vrijeme, PrisutanToggleBtn = prisutan, OdsutanToggleBtn = odsutan };
            }
            PrisustvoBtniViewHolder holder = (PrisustvoBtniViewHolder)view.Tag;
            holder.Vrijeme.Text = Items[position].VrijemeOd;

            // If the status is neither Prisutan nor Odsutan, both buttons show unchecked until one
            // is tapped.
            holder.PrisutanToggleBtn.Checked = Items[position].StatusPrisustva == StatusPrisustva.Prisutan;
            holder.OdsutanToggleBtn.Checked = Items[position].StatusPrisustva == StatusPrisustva.Odsutan;

            // The Click handlers are added on every GetView call, including for recycled views.
            // Each tap reads the row's current position from the button's Tag, so a handler added
            // for an earlier position writes to the row the view now shows.
            holder.PrisutanToggleBtn.Tag = position;
            // Each button carries the position as a boxed int, which the handlers cast back to
            // index Items.
            holder.OdsutanToggleBtn.Tag = position;
            // A ToggleButton flips its own state on click, so Checked is forced to true here;
            // tapping an already-checked button therefore keeps it checked instead of clearing it.
            holder.PrisutanToggleBtn.Click += delegate {
                Items[(int)holder.PrisutanToggleBtn.Tag].StatusPrisustva = StatusPrisustva.Prisutan;
                holder.PrisutanToggleBtn.Checked = true;
                holder.OdsutanToggleBtn.Checked = false;
            };

            holder.OdsutanToggleBtn.Click += delegate {
                Items[(int)holder.OdsutanToggleBtn.Tag].StatusPrisustva = StatusPrisustva.Odsutan;
                holder.PrisutanToggleBtn.Checked = false;
                holder.OdsutanToggleBtn.Checked = true;
            };

            return view;
        }
    }

    /// <summary>
    /// Stored in the row's Tag, which needs a Java.Lang.Object subclass.
    /// </summary>
    public class PrisustvoBtniViewHolder : Java.Lang.Object
    {
        public TextView Vrijeme { get; set; }
        public ToggleButton PrisutanToggleBtn { get; set; }
        public ToggleButton OdsutanToggleBtn { get; set; }
    }
}
