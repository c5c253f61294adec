/*
 * Shows a student's grade entries as rows that cannot be selected, in an Android list. GetView
 * inflates a row only when no recycled view is passed in, and keeps its subviews in an
 * OcjeneUcenikaViewHolder stored in the view's Tag. On every call it then fills in the grade, the
 * grade type and the entry date. It shows the module line only when one is set, and picks the
 * grade's background drawable from the numeric grade. A nonzero index makes every row show that
 * one item instead of the item at its own position.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Ocjene;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Nastavnik.Ocjene
{
    public class OcjeneUcenikaAdapter : BaseAdapter<OcjenaUDnevnikuModel>
    {
        public List<OcjenaUDnevnikuModel> Items { get; set; }
        /// <summary>
        /// Zero is the default, and the one-argument constructor leaves it there, so each row binds
        /// its own position; any other value is used in place of the position in GetView.
        /// </summary>
        public int index { get; set; }
        public OcjeneUcenikaAdapter(List<OcjenaUDnevnikuModel> items)
        {
            Items = items;            
        }

        public OcjeneUcenikaAdapter(List<OcjenaUDnevnikuModel> items, int index)
        {
            Items = items;
            this.index = index;
        }

        public override OcjenaUDnevnikuModel this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }

        public override bool IsEnabled(int position)
        {
            // Returning false for every position makes the rows display-only, so the list never
            // reports taps or selection on them.
            return false;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            // With index set to 2, for example, rows 0, 1 and 2 all display Items[2], while Count
            // still reports the full list size.
            if (index != 0)
            {
                position = index;
            }
            if (view == null)
            {                
                // attachToRoot is false because the ListView adds the returned row itself.
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.single_ocjena_ucenika, parent, false);
                TextView ocjena = view.FindViewById<TextView>(Resource.Id.lblJednaOcjena);
                TextView opis = view.FindViewById<TextView>(Resource.Id.lblOpis);
                TextView datum = view.FindViewById<TextView>(Resource.Id.lblDatum);
                ImageView komentar = view.FindViewById<ImageView>(Resource.Id.imgKomentar);
                TextView modulOcjene = view.FindViewById<TextView>(Resource.Id.lblModulOcjene);
                // The text size is set only when the row is created, so recycled rows keep it
                // without setting it again.
                ocjena.TextSize = 13f;
                view.Tag = new OcjeneUcenikaViewHolder { Ocjena = ocjena, Opis = opis, Datum = datum, Komentar = komentar, ModulOcjene = modulOcjene };
            }
            OcjeneUcenikaViewHolder holder = (OcjeneUcenikaViewHolder)view.Tag;
            // A descriptive grade is stored with Ocjena 0, so this first shows "0", which the
            // check below replaces.
            holder.Ocjena.Text = Items[position].Ocjena.ToString();
            holder.Opis.Text = Items[position].VrstaOcjene;
            // The date appears as a two-digit day, month and four-digit year joined by dots, with
            // a trailing dot.
            holder.Datum.Text = Items[position].DatumUnosa.ToString("dd.MM.yyyy.");

            // The module label is hidden on every bind because a recycled row may still be visible
            // from an item that had a module.
            holder.ModulOcjene.Visibility = ViewStates.Gone;
            if (Items[position].Ocjena == 0 && Items[position].OpisnaOcjena != null)
            {
                holder.Ocjena.Text = Items[position].OpisnaOcjena;
            }
            if(Items[position].Modul != null)
            {
                holder.ModulOcjene.Visibility= ViewStates.Visible;
                holder.ModulOcjene.Text = Items[position].Modul;
            }

            // Grades 1 to 5 each get their own background; every other value, including 0 for
            // descriptive grades, falls to the default drawable.
            switch (Items[position].Ocjena)
            {
                case 1:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_jedan2);
                    break;
                case 2:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_dva2);
                    break;
                case 3:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_tri2);
                    break;
                case 4:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_cetiri2);
                    break;
                case 5:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_pet2);
                    break;              
                default:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.ocjena_mv2);
                    break;

            }
            
            return view;
        }
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag only accepts Java objects.
    /// </summary>
    public class OcjeneUcenikaViewHolder : Java.Lang.Object
    {
        public TextView Ocjena { get; set; }
        public TextView Opis { get; set; }
        public TextView Datum { get; set; }
        public TextView ModulOcjene { get; set; }
        public ImageView Komentar { get; set; }
    }
}
