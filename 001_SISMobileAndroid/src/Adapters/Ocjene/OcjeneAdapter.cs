/*
 * Builds one row per subject in a grade overview. Each row shows the subject name, a three-letter
 * badge taken from the name's first characters, the final grade or a placeholder, and a horizontal
 * strip of coloured grade chips. The fixed views are inflated once and cached in an
 * OcjeneViewHolder on the Tag. The chips are new TextViews, created on each call and added to the
 * cached LinearLayout after it has been emptied. Rows keep the default enabled state, so they can
 * be tapped.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Ocjene;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Adapters.Ocjene
{
    class OcjeneAdapter : BaseAdapter<OcjeneUcenikaPredmet>
    {


        List<OcjeneUcenikaPredmet> Items;
        public OcjeneAdapter(List<OcjeneUcenikaPredmet> items)
        {
            Items = items;
            
        }

        public override OcjeneUcenikaPredmet this[int position]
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
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_Ocjene, parent, false);
                var predmet = view.FindViewById<TextView>(Resource.Id.txt_itemOcjene_predmet);
                var listaOcjena = view.FindViewById<LinearLayout>(Resource.Id.ll_itemOcjene_lista_ocjena);
                var slovo1 = view.FindViewById<TextView>(Resource.Id.txt_itemOcjene_slovo1);
                var slovo2 = view.FindViewById<TextView>(Resource.Id.txt_itemOcjene_slovo2);
                var slovo3 = view.FindViewById<TextView>(Resource.Id.txt_itemOcjene_slovo3);
                var zakljucna = view.FindViewById<TextView>(Resource.Id.txt_itemOcjene_zakljucna);
                view.Tag = new OcjeneViewHolder { Predmet = predmet, ListaOcjena = listaOcjena, Slovo1 = slovo1, Slovo2 = slovo2, Slovo3 = slovo3, Zakljucna = zakljucna };
            }
            var holder = (OcjeneViewHolder)view.Tag;            
            holder.Predmet.Text = Items[position].Naziv;
            // The badge takes the first three characters of the name; a shorter name is padded
            // with spaces.
            string naziv = Items[position].Naziv.PadRight(3);
            holder.Slovo1.Text = naziv[0].ToString().ToUpper();
            holder.Slovo2.Text = naziv[1].ToString().ToUpper();
            holder.Slovo3.Text = naziv[2].ToString().ToUpper();
            // With no final grade a fixed message replaces the number, so a recycled row never
            // keeps an earlier subject's final grade.
            if(Items[position].ZakljucnaOcjena != null)
            {
                holder.Zakljucna.Text = Items[position].ZakljucnaOcjena.Ocjena.ToString();
            }
            else
            {
                holder.Zakljucna.Text = "Ocjena nije zaključena";
            }
            // A recycled row still holds the chips of the subject it showed before. Clearing them
            // first stops grades from piling up across rows.
            holder.ListaOcjena.RemoveAllViews();
            // A null or empty grade list shows a single grey "Nema ocjena" label instead of chips.
            // The label is not focusable, so it does not take focus from the row.
            if(Items[position].Ocjene == null || Items[position].Ocjene.Count == 0)
            {
                var nemaOcjena = new TextView(parent.Context);
                nemaOcjena.Text = "Nema ocjena";
                nemaOcjena.TextSize = 16;
                nemaOcjena.SetTextColor(Color.LightGray);
                nemaOcjena.Focusable = false;
                holder.ListaOcjena.AddView(nemaOcjena);
            }
            // The empty-list fallback lets a null grade list run no iterations after the
            // placeholder has been added.
            foreach (var item in Items[position].Ocjene ?? new List<OcjenaUDnevnikuModel>())
            {
                var ocjena = new TextView(parent.Context);
                ocjena.Text = item.Ocjena.ToString();
                // A numeric grade of 0 with descriptive text shows that text. A 0 with no
                // description is shown as "0".
                if (item.Ocjena == 0 && item.OpisnaOcjena != null)
                {
                    ocjena.Text = item.OpisnaOcjena;
                }
                ocjena.TextSize = 14;
                ocjena.Gravity = GravityFlags.Center;
                ocjena.SetTextColor(Color.White);
                // Colours run from dark red for 1 to green for 5. A 0 is blue, and any other value
                // falls back to green.
                switch (item.Ocjena)
                {
                    case 0:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaBlue);
                        break;
                    case 1:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaDarkRed);
                        break;
                    case 2:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaRed);
                        break;
                    case 3:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaOrange);
                        break;
                    case 4:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaLime);
                        break;
                    case 5:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaGreen);
                        break;
                    default:
                        ocjena.SetBackgroundResource(Resource.Drawable.shapeOcjenaGreen);
                        break;
                }
                // Each chip wraps its content and gets a right margin of 16 pixels, which spaces
                // it from the next chip.
                var layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                layoutParams.RightMargin = 16;

                ocjena.LayoutParameters = layoutParams;

                holder.ListaOcjena.AddView(ocjena);
            }
            return view;
        }
    }
}
