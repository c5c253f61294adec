/*
 * Lists communication channels for a new message, labelling each row with the name of another
 * member of that channel. Rows are recycled: a holder with the name TextView is created once for
 * each inflated row and is read back from the Tag when the row is reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.SistemPoruka;

namespace SISMobileAndroid.Adapters.Poruke
{
    public class NovaPorukaViewHolder : Java.Lang.Object
    {
        public TextView Naziv { get; set; }
    }
    public class NovaPorukaListAdapter : BaseAdapter<KomunikacijskiKanaliListModelItem>
    {
        public List<KomunikacijskiKanaliListModelItem> Items { get; set; }
        public string korisnikImePrezime { get; set; }

        public NovaPorukaListAdapter(List<KomunikacijskiKanaliListModelItem> items)
        {
            Items = items;
        }
        /// <summary>
        /// korisnikImePrezime is the current user's full name. With the one-argument constructor it
        /// stays null, so no member with a name is filtered out and the first member's name shows.
        /// </summary>
        public NovaPorukaListAdapter(List<KomunikacijskiKanaliListModelItem> items, string korisnikImePrezime)
        {
            Items = items;
            this.korisnikImePrezime = korisnikImePrezime;
        }
        public override KomunikacijskiKanaliListModelItem this[int position]
        {
            get { return Items[position]; }
        }

        public override int Count
        {
            get { return Items.Count; }
        }
        /// <summary>
        /// Item ids are list positions, so an item's id changes if the list is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            NovaPorukaViewHolder holder;
            // Only a fresh row inflates the layout; a recycled row already carries its holder.
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_nova_poruka_kanal, parent, false);
                TextView naziv = view.FindViewById<TextView>(Resource.Id.tcv_Korisnik);
                view.Tag = new NovaPorukaViewHolder
                {
                    Naziv = naziv
                };
            }
            holder = (NovaPorukaViewHolder)view.Tag;
            // Compares full names, so a contact who shares the user's name is skipped. When every
            // member is filtered out, each bears the user's name, and that name is shown.
            holder.Naziv.Text = Items[position].Korisnici.Where(x => x.ImePrezime != korisnikImePrezime).FirstOrDefault()?.ImePrezime ?? korisnikImePrezime;

            return view;
        }
    }
}
