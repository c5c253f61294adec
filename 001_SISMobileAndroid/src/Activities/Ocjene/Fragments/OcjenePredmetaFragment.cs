/*
 * Shows one subject's grades. OnCreate parses the subject, role, user token and selected student
 * from the JSON arguments that OcjeneFragment supplies. OnCreateView fills the title, three letter
 * views, the average and a grade list from the parsed subject. OnBackPressed turns the toolbar
 * back state off and then calls the activity's base back handling. SetToolbarBackBtn replaces the
 * toolbar's navigation icon with a back arrow scaled to 30 dp.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Adapters.Ocjene.Ocjene_predmeta;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Ocjene;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Ucenici;

namespace SISMobileAndroid.Activities.Ocjene.Fragments
{
    public class OcjenePredmetaFragment : Android.Support.V4.App.Fragment, IBackButtonListener
    {
        string uloga;
        TokenModel korisnik;
        ListView ocjeneListView;
        OcjeneUcenikaPredmet predmet;
        UceniciRoditeljaListModelItem odabraniUcenik;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            int toastPoruka = Resource.String.OcekivaniParametriFali;

            var predmetJson = Arguments.GetString("predmet");
            // A missing argument only shows a toast, and predmet then stays null.
            if (predmetJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
            {
                this.predmet = JsonConvert.DeserializeObject<OcjeneUcenikaPredmet>(predmetJson);
            }

            uloga = Arguments.GetString("uloga");

            var korisnikJson = Arguments.GetString("korisnik");
            // "null" is the text JsonConvert.SerializeObject writes for a null token, so it counts
            // as missing, like an absent key.
            if (korisnikJson == "null" || korisnikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
            {
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }

            var odabraniUcenikJson = Arguments.GetString("odabraniUcenik");
            if (odabraniUcenikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
            {
                odabraniUcenik = JsonConvert.DeserializeObject<UceniciRoditeljaListModelItem>(odabraniUcenikJson);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.OcjenePredmetaFragment, container, false);
            TextView naziv = view.FindViewById<TextView>(Resource.Id.naziv);
            TextView trPartialView = view.FindViewById<TextView>(Resource.Id.trecePartial);
            TextView drPartialView = view.FindViewById<TextView>(Resource.Id.drugiPartial);
            TextView prPartialView = view.FindViewById<TextView>(Resource.Id.prviPartial);
            TextView prosjek = view.FindViewById<TextView>(Resource.Id.aritmetickaSredinaTextView);

            naziv.Text = predmet.Naziv;
            // The first three characters of Naziv, upper-cased, go to the third, second and first
            // partial views in that order. For Naziv "matematika" they show M, A and T. Naziv
            // needs at least three characters here.
            trPartialView.Text = predmet.Naziv[0].ToString().ToUpper();
            drPartialView.Text = predmet.Naziv[1].ToString().ToUpper();
            prPartialView.Text = predmet.Naziv[2].ToString().ToUpper();
            prosjek.Text = predmet.Prosjek.ToString();

            ocjeneListView = view.FindViewById<ListView>(Resource.Id.ocjeneListView);
            // The grade list comes straight from predmet.Ocjene, with no request to the server.
            ocjeneListView.Adapter = new OcjenePredmetaAdapter(predmet.Ocjene);

            ((MainActivity)Activity).SetTitle(Resource.String.OcjeneNaziv);
            string backText = GetText(Resource.String.OcjeneNaziv);
            ((MainActivity)Activity).SetToolbarBack(true, backText);

            return view;
        }

        public void SetToolbarBackBtn()
        {
            var toolbar = Activity.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            Drawable drawable = Activity.GetDrawable(Resource.Mipmap.ic_arrow_back_white_24dp);
            // The cast requires the mipmap to load as a BitmapDrawable.
            Bitmap bitmap = ((BitmapDrawable)drawable).Bitmap;

            int dimenDp = 30;
            // Converts 30 dp to pixels with the screen density, for example 60 px at density 2.0.
            // The bitmap is scaled to that square size with filtering.
            int size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, dimenDp, Android.App.Application.Context.Resources.DisplayMetrics);
            Drawable scaleDrawable = new BitmapDrawable(Bitmap.CreateScaledBitmap(bitmap, size, size, true));
            toolbar.NavigationIcon = scaleDrawable;

            return;
        }

        /// <summary>
        /// Called through IBackButtonListener. It undoes the SetToolbarBack(true, ...) from
        /// OnCreateView before BaseOnBackPressed runs.
        /// </summary>
        public void OnBackPressed()
        {
            string backText = GetText(Resource.String.OcjeneNaziv);
            ((MainActivity)Activity).SetToolbarBack(false, backText);
            ((MainActivity)Activity).BaseOnBackPressed();
        }
    }
}
