/*
 * Fills a list view with PosljednjeAktivnostiListModelItem rows. Rows are recycled: the four
 * TextViews are looked up once on inflation and kept in a PosljednjeAktivnostiViewHolder on
 * View.Tag. Each bind writes the item's Tag with its first letter capitalized, Name.Ime,
 * Name.Vrsta followed by Odjeljenje in parentheses, and Name.Datum as a long date. IsEnabled
 * returns false for every position, so rows take no taps.
 */
using System;
using System.Collections.Generic;
using Android.Widget;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Dashboard;

namespace SISMobileAndroid.Adapters.Posljednje_aktivnosti
{
    class PosljednjeAktivnostiAdapter : BaseAdapter<PosljednjeAktivnostiListModelItem>
    {
        private List<PosljednjeAktivnostiListModelItem> Items;

        public PosljednjeAktivnostiAdapter(List<PosljednjeAktivnostiListModelItem> items)
        {
            Items = items;
        }

        public override PosljednjeAktivnostiListModelItem this[int position]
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

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            var view = convertView;

            if (view == null)
            {
                view = Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_posljednjeAktivnosti, parent, false);
                var nazivAktivnosti = view.FindViewById<TextView>(Resource.Id.aktivnost_posljednjeAktivnosti);
                var imePrezime = view.FindViewById<TextView>(Resource.Id.imePrezime_posljednjeAktivnosti);
                var ucenik = view.FindViewById<TextView>(Resource.Id.koniIzgubili_posljednjeAktivnosti);
                var datum = view.FindViewById<TextView>(Resource.Id.datum_posljednjeAktivnosti);

                // The holder's property named Tag holds the activity TextView. It is separate from
                // View.Tag, which holds the holder itself.
                view.Tag = new PosljednjeAktivnostiViewHolder { Tag = nazivAktivnosti, Ime = imePrezime, Ucenik = ucenik, Datum = datum };
            }


            var holder = (PosljednjeAktivnostiViewHolder)view.Tag;
            // Capitalizes the first letter; e.g. "ocjena" becomes "Ocjena". A null or empty Tag
            // shows no text.
            if (!string.IsNullOrEmpty(Items[position].Tag))
                holder.Tag.Text = Items[position].Tag[0].ToString().ToUpper() + Items[position].Tag.Substring(1);
            else
                holder.Tag.Text = "";
            holder.Ime.Text = Items[position].Name.Ime;
            // For example, Vrsta "A" and Odjeljenje "1" give "A (1)".
            holder.Ucenik.Text = Items[position].Name.Vrsta + " (" + Items[position].Name.Odjeljenje + ")";
            // Because of the null check, the ?? fallback is not used. "dd. MMMM yyyy." writes the
            // full month name in the current culture. Clearing the text for a null date keeps a
            // recycled row from showing a previous item's date.
            if (Items[position].Name.Datum != null)
                holder.Datum.Text = (Items[position].Name.Datum ?? DateTime.Now).ToString("dd. MMMM yyyy.");
            else
                holder.Datum.Text = "";

            return view;
        }
    }
}
