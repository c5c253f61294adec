/*
 * Shows the details of one absence. OnCreate turns the JSON string under the "izostanakObj"
 * argument into an IzostanciUcenika, and OnCreateView, which runs after it, copies the subject,
 * date, status, comment and teacher from that object into the inflated layout. On entry the main
 * activity's toolbar is put into back mode with the attendance title. OnBackPressed turns that
 * mode off again before passing the press to the activity's own back handling.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Ucenici;
using System;
using System.Text;

namespace SISMobileAndroid.Activities.Prisustvo.Fragments
{
    public class IzostanakFragment : Android.Support.V4.App.Fragment, IBackButtonListener
    {
        private IzostanciUcenika izostanak;
        private TextView predmetText;
        private TextView datum;
        private TextView tag;
        private TextView komentarcontent;
        private ImageView avatarprofesor;
        private TextView nazivprofesorice;
        private FrameLayout komentarFrame;
        private FrameLayout profesorFrame;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var resource = Resource.String.SomethingWentWrong;
            var izostanakJson = Arguments.GetString("izostanakObj");
            // Without the argument only a toast is shown and izostanak is left unset.
            if (izostanakJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, resource, ToastLength.Short).Show();
                return;
            }
            this.izostanak = JsonConvert.DeserializeObject<IzostanciUcenika>(izostanakJson);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.IzostanakFragment, container, false);
            predmetText = view.FindViewById<TextView>(Resource.Id.predmet);
            datum = view.FindViewById<TextView>(Resource.Id.datum);
            tag = view.FindViewById<TextView>(Resource.Id.tag);
            komentarcontent = view.FindViewById<TextView>(Resource.Id.komentarcontent);
            nazivprofesorice = view.FindViewById<TextView>(Resource.Id.nazivprofesorice);
            predmetText.Text = izostanak.Predmet;
            // The short date pattern comes from the current culture, so the order of day and month
            // on screen depends on it.
            datum.Text = izostanak.DatumIzostanka.ToShortDateString();
            // The status text is the ToString form of the value, not the tag mapping that the list
            // screens use.
            tag.Text = izostanak.StatusIzostanka.ToString();
            komentarFrame = view.FindViewById<FrameLayout>(Resource.Id.komentarFrame);
            profesorFrame = view.FindViewById<FrameLayout>(Resource.Id.profesorFrame);

            komentarcontent.Text = izostanak.Komentar;
            nazivprofesorice.Text = "Nastavnik/ca: " + System.Environment.NewLine + izostanak.Nastavnik;

            // Invisible hides the teacher block but keeps the space it takes in the layout, unlike
            // Gone.
            profesorFrame.Visibility = ViewStates.Invisible;
            var title = GetText(Resource.String.Prisustvo);
            (Activity as Activities.Main.MainActivity).SetToolbarBack(true, title);
            return view;
        }

        /// <summary>
        /// The activity calls this for the back button. The toolbar is reset to its non-back state
        /// before the press is handed to the activity's base back handling.
        /// </summary>
        public void OnBackPressed()
        {
            var title = GetText(Resource.String.Prisustvo);
            (Activity as Activities.Main.MainActivity).SetToolbarBack(false, title);
            (Activity as Activities.Main.MainActivity).BaseOnBackPressed();
        }
    }
}
