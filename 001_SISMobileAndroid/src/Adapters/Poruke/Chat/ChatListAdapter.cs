/*
 * Binds chat messages to list rows, inflating one of two layouts for each message according to its
 * Odgovor flag. Flagged rows carry a header with the sender's name and subtitle and the bitmap
 * passed to the constructor. Unflagged rows show only the message text and a timestamp. Both
 * branches format the timestamp the same way and store a holder in the row's Tag. Every call
 * inflates a new row instead of reusing convertView, so no state carries over from one position to
 * another.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.SistemPoruka;
using Android.Content;
using Android.Graphics;

namespace SISMobileAndroid.Adapters.Poruke.Chat
{
    public class ChatViewHolder : Java.Lang.Object
    {
        public RelativeLayout KorisnikLayout { get; set; }
        public ImageView Slika { get; set; }
        public TextView Naziv { get; set; }
        public TextView Podnaslov { get; set; }
        public TextView Poruka { get; set; }
        public TextView Datum { get; set; }
    }
    public class ChatListAdapter : BaseAdapter<PorukaListModelItem>
    {
        public List<PorukaListModelItem> Items { get; set; }
        public string korisnikImePrezime { get; set; }
        public Bitmap slikaBitmap { get; set; }

        public ChatListAdapter(List<PorukaListModelItem> items)
        {
            Items = items;
        }
        /// <summary>
        /// slikaBitmap is the single image set on every flagged row's ImageView; a null bitmap
        /// leaves that view empty.
        /// </summary>
        public ChatListAdapter(List<PorukaListModelItem> items, string korisnikImePrezime, Bitmap slikaBitmap)
        {
            Items = items;
            this.korisnikImePrezime = korisnikImePrezime;
            this.slikaBitmap = slikaBitmap;
        }
        public override PorukaListModelItem this[int position]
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
        /// <summary>
        /// Returning false for every position makes the rows neither clickable nor selectable, so
        /// the list only displays messages.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            return false;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ChatViewHolder holder = new ChatViewHolder();

            // Flagged messages take the answer layout with a sender header; all other messages
            // take the plain layout in the else branch.
            if (Items[position].Odgovor)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_main_chat_answer_layout, parent, false);
                ImageView slika = view.FindViewById<ImageView>(Resource.Id.ListItem_Image);
                TextView korisnik_Naziv = view.FindViewById<TextView>(Resource.Id.ListItem_Title);
                TextView korisnik_Oznaka = view.FindViewById<TextView>(Resource.Id.ListItem_Subtitle);
                TextView datum = view.FindViewById<TextView>(Resource.Id.ListItem_Datetimecreated);
                TextView poruka = view.FindViewById<TextView>(Resource.Id.tvp_Poruka);
                RelativeLayout korisnikLayout = view.FindViewById<RelativeLayout>(Resource.Id.listitem_layout_main_chat_right);

                view.Tag = new ChatViewHolder
                {
                    KorisnikLayout = korisnikLayout,
                    Datum = datum,
                    Poruka = poruka,
                    Slika = slika,
                    Naziv = korisnik_Naziv,
                    Podnaslov = korisnik_Oznaka
                };
                holder = (ChatViewHolder)view.Tag;
                string datumString = "";
                // A message from today shows only the time, taken from Vrijeme. An older message
                // from this year shows the day and the full month name, and older ones add the
                // year. The month name follows the current culture. The today test looks at Dan,
                // not at Vrijeme.
                if (Items[position].Dan.Date == DateTime.Now.Date)
                {
                    datumString = Items[position].Vrijeme.ToString("HH:mm");
                }
                else if (Items[position].Dan.Year == DateTime.Now.Year)
                {
                    datumString = Items[position].Dan.ToString("dd. MMMM");
                }
                else
                {
                    datumString = Items[position].Dan.ToString("dd. MMMM yyyy.");
                }
                holder.Datum.Text = datumString;
                holder.Poruka.Text = Items[position].Sadrzaj;
                // FindViewById returns null when the layout lacks the id, so these checks let the
                // answer layout leave out the name or subtitle views.
                if (holder.Naziv != null)
                holder.Naziv.Text = Items[position].Korisnik.ImePrezime;

                if (holder.Podnaslov != null)
                    holder.Podnaslov.Text = Items[position].Korisnik.Oznaka;

                // When the previous message is also flagged, this row's header layout is gone, so
                // only the first row of a run shows who wrote. For example, if positions 2 and 3
                // are both flagged, only position 2 keeps its header. Position 0 always keeps it.
                // The row was just inflated, so for other positions it starts visible and needs no
                // reset.
                if (position > 0 && Items[position - 1].Odgovor)
                {
                    holder.KorisnikLayout.Visibility = ViewStates.Gone;
                }

                // The same constructor bitmap goes on every flagged row, whoever the sender is.
                holder.Slika.SetImageBitmap(slikaBitmap);
            }
            else
            {
                // Plain rows bind only the timestamp and the text, and their holder leaves the
                // header fields null.
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_main_chat_layout, parent, false);
                TextView datum = view.FindViewById<TextView>(Resource.Id.ListItem_Datetimecreated);
                TextView poruka = view.FindViewById<TextView>(Resource.Id.tvp_Poruka);

                view.Tag = new ChatViewHolder
                {
                    Datum = datum,
                    Poruka = poruka
                };
                holder = (ChatViewHolder)view.Tag;
                string datumString = "";
                if (Items[position].Dan.Date == DateTime.Now.Date)
                {
                    datumString = Items[position].Vrijeme.ToString("HH:mm");
                }
                else if (Items[position].Dan.Year == DateTime.Now.Year)
                {
                    datumString = Items[position].Dan.ToString("dd. MMMM");
                }
                else
                {
                    datumString = Items[position].Dan.ToString("dd. MMMM yyyy.");
                }
                holder.Datum.Text = datumString;
                holder.Poruka.Text = Items[position].Sadrzaj;
            }
            return view;
        }
    }
}
