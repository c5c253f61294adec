/*
 * Shows one notice that the list fragment passes in as JSON. OnCreate parses it from the
 * "obavjestenje" argument, and OnCreateView fills the title, date and body views from it.
 * OnBackPressed turns the toolbar back state off before handing control to the activity's own back
 * handling.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Obavjestenja;

namespace SISMobileAndroid.Activities.Obavjestenja.Fragments
{
    public class ObavjestenjeSadrzajFragment : Android.Support.V4.App.Fragment, IBackButtonListener
    {
        ObavjestenjeListModelItem obavjestenje;
        TextView naziv, datum, sadrzaj;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            int toastPoruka = Resource.String.OcekivaniParametriFali;

            var obavjestenjeJson = Arguments.GetString("obavjestenje");
            // A missing argument only raises a short toast and returns, leaving obavjestenje
            // unset.
            if (obavjestenjeJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
                return;
            }
            this.obavjestenje = JsonConvert.DeserializeObject<ObavjestenjeListModelItem>(obavjestenjeJson);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.ObavjestenjaSadrzajFragment, container, false);

            naziv = view.FindViewById<TextView>(Resource.Id.naziv);
            datum = view.FindViewById<TextView>(Resource.Id.datum);
            sadrzaj = view.FindViewById<TextView>(Resource.Id.sadrzaj);

            naziv.Text = obavjestenje.Naziv;
            // The custom format prints day, month and four-digit year separated by dots, with a
            // trailing dot after the year.
            datum.Text = obavjestenje.VrijemeObjavljivanja.ToString("dd.MM.yyyy.");
            sadrzaj.Text = obavjestenje.Sadrzaj;

            string backText = GetText(Resource.String.Objave);
            ((MainActivity)Activity).SetToolbarBack(true, backText);

            return view;
        }

        /// <summary>
        /// Called through IBackButtonListener. It reverses the SetToolbarBack(true, ...) from
        /// OnCreateView before the activity's BaseOnBackPressed runs.
        /// </summary>
        public void OnBackPressed()
        {
            string backText = GetText(Resource.String.Objave);
            ((MainActivity)Activity).SetToolbarBack(false, backText);
            ((MainActivity)Activity).BaseOnBackPressed();
        }
    }
}
