/*
 * Lists IzostanciUcenika records, one row each. A row shows Predmet, DatumIzostanka as a short
 * date in the current culture, and StatusIzostanka through ToString. A
 * Prisustvo.PrisustvoViewHolder kept on the row's Tag saves the view lookups when a row is
 * recycled. IsEnabled is not overridden here, so rows keep the base adapter's enabled state.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Izostanci;

namespace SISMobileAndroid.Adapters
{
    class PrisustvoAdapter : BaseAdapter<IzostanciUcenika>
    {

        public List<IzostanciUcenika> Items;

        public PrisustvoAdapter(List<IzostanciUcenika> items)
        {
            Items = items;
        }

        public override IzostanciUcenika this[int position]
        {
            get { return Items[position]; }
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
                 view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_prisustvo, parent, false);
                // The three ids are matched to holder fields by order. The first fills
                // NazivPredmeta, the second DatumIzostanka and the third StatusIzostanka.
                var nazivPredmeta = view.FindViewById<TextView>(Resource.Id.telefon_tecajnaLista);
                var datumIzostanka = view.FindViewById<TextView>(Resource.Id.vrsta_tecajnaLista);
                var statusIzostanka = view.FindViewById<TextView>(Resource.Id.novacSifra_tecajnaLista);

                view.Tag = new Prisustvo.PrisustvoViewHolder { NazivPredmeta = nazivPredmeta, DatumIzostanka = datumIzostanka, StatusIzostanka = statusIzostanka };
            }


            var holder = (Prisustvo.PrisustvoViewHolder)view.Tag;
            holder.NazivPredmeta.Text = Items[position].Predmet;
            holder.DatumIzostanka.Text = Items[position].DatumIzostanka.ToShortDateString();
            holder.StatusIzostanka.Text = Items[position].StatusIzostanka.ToString();

            return view;
        }

        public override int Count
        {
            get { return Items.Count; }
        }
    }
}
