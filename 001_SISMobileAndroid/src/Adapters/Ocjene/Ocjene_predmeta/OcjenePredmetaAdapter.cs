/*
 * Lists the individual grades of one subject. Each row shows the grade in a coloured shape, along
 * with its kind, entry date, comment and module. The text views are looked up once per inflated
 * row and kept in an OcjenePredmetaViewHolder on the Tag. Every call then rewrites each field, so
 * recycled rows carry nothing over. Every row reports disabled, so rows ignore taps.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;

using SISMobileAndroid.Models.Response.Ocjene;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Ocjene.Ocjene_predmeta
{
    internal class OcjenePredmetaAdapter : BaseAdapter<OcjenaUDnevnikuModel>
    {
        private List<OcjenaUDnevnikuModel> Items;
        public OcjenePredmetaAdapter(List<OcjenaUDnevnikuModel> items)
        {
            Items = items;
        }

        public override OcjenaUDnevnikuModel this[int position]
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_OcjenePredmeta, parent, false);
                var ocjena = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_ocjena);
                var opis = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_opis);
                var datum = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_datum);
                var komentar = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_komentar);
                var opisnaOcjena = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_ocjena);
                var modulOcjene = view.FindViewById<TextView>(Resource.Id.txt_itemOcjenePredmeta_modul);

                // The grade text size is set only at inflation, because a recycled row keeps it.
                ocjena.TextSize = 13;
                view.Tag = new OcjenePredmetaViewHolder { 
                    Ocjena = ocjena,
                    Opis = opis, 
                    Datum = datum,
                    Komentar = komentar,
                    OpisnaOcjena = opisnaOcjena,
                    ModulOcjene = modulOcjene
                };
            }
            var holder = (OcjenePredmetaViewHolder)view.Tag;
            // The grade text is first reset from the number, so descriptive text left in a
            // recycled row is replaced unless this grade also has a description.
            holder.Ocjena.Text = Items[position].Ocjena.ToString();
            holder.Opis.Text = Items[position].VrstaOcjene;
            // The entry date is formatted as a two-digit day and month and a four-digit year, each
            // followed by a dot.
            holder.Datum.Text = Items[position].DatumUnosa.ToString("dd.MM.yyyy.");
            holder.Komentar.Text = Items[position].Komentar;
            // A null or empty comment is replaced by "Nema komentara".
            if(Items[position].Komentar == null || Items[position].Komentar == "")
            {
                holder.Komentar.Text = "Nema komentara";
            }            
            // A grade of 0 with descriptive text shows that text in place of the number. With no
            // description, the row keeps showing "0".
            if(Items[position].Ocjena == 0 && Items[position].OpisnaOcjena != null)
            {
                holder.OpisnaOcjena.Text = Items[position].OpisnaOcjena;
                holder.Ocjena.Text = Items[position].OpisnaOcjena;
            }
            // With no module the text is cleared, so a recycled row does not keep the previous
            // row's module.
            if(Items[position].Modul != null)
                holder.ModulOcjene.Text = Items[position].Modul.ToString();
            else
                holder.ModulOcjene.Text = "";
            // Grades 1 to 5 map from dark red to green. A 0, and any value outside 1 to 5, gets
            // the blue shape, so descriptive grades are shown in blue.
            switch (Items[position].Ocjena)
            {
                case 1:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaDarkRed);
                    break;
                case 2:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaRed);
                    break;
                case 3:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaOrange);
                    break;
                case 4:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaLime);
                    break;
                case 5:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaGreen);
                    break;
                default:
                    holder.Ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaBlue);
                    break;
            }
            

            return view;
        }
    }
}
