/*
 * Shows the user's conversations, one recycled row per channel, with the other participant's name,
 * the time and text of the last message, and that participant's photo. GetView binds the text
 * fields synchronously and then starts VratiIdSlike without awaiting it. VratiIdSlike asks the
 * server for the participant's photo id, fetches the photo, and sets it only if the holder's
 * KorisnickoIme still names that participant. The holder therefore carries both the row's views
 * and the username its pending photo belongs to.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Assets;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.SistemPoruka;

namespace SISMobileAndroid.Adapters.Poruke
{
    public class PorukeViewHolder : Java.Lang.Object
    {
        public ImageView Slika { get; set; }
        public TextView Naziv { get; set; }
        public TextView Datum { get; set; }
        public TextView Poruka { get; set; }
        public string KorisnickoIme { get; set; }
    }
    public class PorukeListAdapter : BaseAdapter<KomunikacijskiKanaliListModelItem>
    {
        public List<KomunikacijskiKanaliListModelItem> Items { get; set; }
        public string korisnickoIme { get; set; }

        public PorukeListAdapter(List<KomunikacijskiKanaliListModelItem> items)
        {
            Items = items;
        }
        /// <summary>
        /// korisnickoIme is the current user's username, and participants are told apart by it
        /// rather than by full name. The one-argument constructor leaves it null, so it matches no
        /// one and the first participant is shown.
        /// </summary>
        public PorukeListAdapter(List<KomunikacijskiKanaliListModelItem> items, string korisnickoIme)
        {
            Items = items;
            this.korisnickoIme = korisnickoIme;
        }

        public override KomunikacijskiKanaliListModelItem this[int position]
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
            View view = convertView;
            PorukeViewHolder holder;
            if (view == null)
            {
                view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.listitem_chat, parent, false);
                TextView name = view.FindViewById<TextView>(Resource.Id.ListItem_Title);
                TextView time = view.FindViewById<TextView>(Resource.Id.ListItem_Datetimecreated);
                TextView message = view.FindViewById<TextView>(Resource.Id.tvp_Poruka);
                ImageView slika = view.FindViewById<ImageView>(Resource.Id.ListItem_Image);

                view.Tag = new PorukeViewHolder
                {
                    Naziv = name,
                    Datum = time,
                    Poruka = message,
                    Slika = slika
                };
            }

            holder = (PorukeViewHolder)view.Tag;
            string prijateljImePrezime = "";
            string prijateljKorisnickoIme = "";
            // Takes the first participant whose username differs from the current user's. If the
            // channel has no such participant, the name shows empty and the photo lookup runs with
            // an empty username.
            foreach (var p in Items[position].Korisnici)
            {
                if (p.KorisnickoIme != korisnickoIme)
                {
                    prijateljImePrezime = p.ImePrezime;
                    prijateljKorisnickoIme = p.KorisnickoIme;

                    break;
                }
            }
            holder.Naziv.Text = prijateljImePrezime;

            string vrijeme = "";
            // A channel with no last-message time shows an empty time. Otherwise, today shows
            // HH:mm, earlier this year shows the day and the abbreviated month, and anything older
            // shows the day, the month number and the year, each followed by a dot.
            if (Items[position].VrijemeZadnjePoruke.HasValue)
            {
                if (Items[position].VrijemeZadnjePoruke.Value.Date == DateTime.Now.Date)
                {
                    vrijeme = Items[position].VrijemeZadnjePoruke.Value.ToString("HH:mm");
                }
                else if (Items[position].VrijemeZadnjePoruke.Value.Year == DateTime.Now.Year)
                {
                    vrijeme = Items[position].VrijemeZadnjePoruke.Value.ToString("dd. MMM");
                }
                else
                {
                    vrijeme = Items[position].VrijemeZadnjePoruke.Value.ToString("dd. MM. yyyy.");
                }
            }
            holder.Datum.Text = vrijeme;
            holder.Poruka.Text = Items[position].SadrzajZadnjePoruke;

            // Fire and forget: the row shows no photo until its own arrives, and a photo that
            // arrives after the holder was recycled for another user is dropped.
            holder.Slika.SetImageBitmap(null);
            // This must be set before the lookup starts, because VratiIdSlike compares against it
            // after its awaits to decide whether the row still belongs to the same participant.
            holder.KorisnickoIme = prijateljKorisnickoIme;
            _ = VratiIdSlike(holder, prijateljKorisnickoIme);

            return view;
        }

        /// <summary>
        /// Looks up the photo id by username, then loads the photo and sets a rounded copy while the
        /// holder still shows that user; a failed or empty response leaves the row without a photo.
        /// </summary>
        public async Task VratiIdSlike(PorukeViewHolder holder, string username)
        {
            var request = new ClientRequest("/korisnici/slika-korisnika", Method.GET);
            request.AddParameter("korisnickoIme", username, ParameterType.QueryString);
            ClientResponse response = await request.ExecuteAsync();

            // IsOkNotEmpty gates deserialization. A null result or a missing SlikaId ends the
            // lookup without touching the row.
            if (response.IsOkNotEmpty())
            {
                var rezultat = JsonConvert.DeserializeObject<SlikaIdModel>(response.Content);
                if (rezultat != null)
                {
                    if (rezultat.SlikaId.HasValue)
                    {
                        AvatarImage avatarImage = new AvatarImage();
                        var photo = await avatarImage.GetProfileImage(rezultat.SlikaId.Value);
                        var rounded = avatarImage.CreateRoundedBitmap(photo);
                        // Rounding happens before this check, so a stale photo is still downloaded
                        // and rounded, just not shown.
                        if (holder.KorisnickoIme == username)
                        {
                            holder.Slika.SetImageBitmap(rounded);
                        }
                    }
                }

            }
        }
    }
}
