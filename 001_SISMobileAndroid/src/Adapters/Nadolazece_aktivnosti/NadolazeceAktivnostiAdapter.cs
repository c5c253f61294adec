/*
 * Fills upcoming-activity rows from DogadjajiListModelItem entries. The date is split into a day
 * number and a short month name, and the time line joins the weekday with the start time and an
 * optional end time. The title, the place and the event-type name fill the remaining views. Rows
 * are inflated once and their text views are cached in a holder on the Tag, then refilled on every
 * call. All rows report disabled, so they ignore taps.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Constants;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Dashboard;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Nadolazece_aktivnosti
{
    class NadolazeceAktivnostiAdapter : BaseAdapter<DogadjajiListModelItem>
    {
        List<DogadjajiListModelItem> Items;
        public NadolazeceAktivnostiAdapter(List<DogadjajiListModelItem> items)
        {
            
            Items = items;
        }

        public override DogadjajiListModelItem this[int position]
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
            var view = convertView;
            if (view == null)
            {                
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_NadolateceAktivnosti, parent, false);
                var mjesec = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_mjesec);
                var dan = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_dan);
                var naslov = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_naslov);
                var vrijemeView = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_Vrijeme);
                var vrsta = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_vrsta);
                var mjesto = view.FindViewById<TextView>(Resource.Id.txt_itemNaktivnost_mjesto);
                view.Tag = new NadolateceAktivnostiViewHolder 
                {
                    Mjesec = mjesec,
                    Dan = dan,
                    Naslov = naslov,
                    Vrijeme = vrijemeView,
                    Vrsta = vrsta,
                    Mjesto = mjesto
                };
            }
            
            var holder = (NadolateceAktivnostiViewHolder)view.Tag;
            // The format strings follow the current culture: "dd" gives a two-digit day, such as
            // 05 for the fifth, and "MMM" gives the abbreviated month name.
            holder.Dan.Text = Items[position].Datum.ToString("dd");
            holder.Mjesec.Text = Items[position].Datum.ToString("MMM");
            // With VrijemeOd "08:00" and VrijemeDo "09:30" on a Monday in an English culture, the
            // line reads "Monday 08:00 - 09:30". When VrijemeDo is an empty string, the range part
            // is left off.
            var vrijeme = Items[position].Datum.ToString("dddd") + " " + Items[position].VrijemeOd;
            if (Items[position].VrijemeDo != "")
            {
                vrijeme = vrijeme + " - " + Items[position].VrijemeDo;
            }
            holder.Vrijeme.Text = vrijeme;
            holder.Naslov.Text = Items[position].Naziv;
            holder.Mjesto.Text = Items[position].Mjesto;
            holder.Vrsta.Text = Items[position].VrstaDogadjaja.Naziv;
            
            return view;
        }
        
    }
}
