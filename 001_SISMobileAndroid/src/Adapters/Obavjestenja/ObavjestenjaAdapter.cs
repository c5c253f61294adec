/*
 * Shows notices as rows with a title and a publication date. A row is inflated only when no
 * recycled view is offered, and its two text views are kept in a holder on the Tag. IsEnabled
 * keeps its default here, so rows stay enabled and can be tapped.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Obavjestenja;
using System.Collections.Generic;


namespace SISMobileAndroid.Adapters.Obavjestenja
{
    public class ObavjestenjaAdapter : BaseAdapter<ObavjestenjeListModelItem>
    {
        List<ObavjestenjeListModelItem> Items;
        public ObavjestenjaAdapter(List<ObavjestenjeListModelItem> items)
        {
            Items = items;
        }

        public override ObavjestenjeListModelItem this[int position]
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
            var view = convertView;
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_Obavjestenja, parent, false);
                var txtNaslov = view.FindViewById<TextView>(Resource.Id.txt_itemObavjestenje_naslov);
                var txtDatum = view.FindViewById<TextView>(Resource.Id.txt_itemObavjestenje_datum);
                view.Tag = new ObavjestenjaViewHolder { Naziv = txtNaslov, Datum = txtDatum };
            }



            var holder = (ObavjestenjaViewHolder)view.Tag;
            holder.Naziv.Text = Items[position].Naziv;
            // The date shows as a two-digit day, a two-digit month and a four-digit year, each
            // followed by a dot, so the text ends with a dot.
            holder.Datum.Text = Items[position].VrijemeObjavljivanja.ToString("dd.MM.yyyy.");
            return view;
        }
    }
}
