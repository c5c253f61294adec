/*
 * Behaviour screen for the selected student. OnCreate reads the role, the user and the student
 * from JSON string arguments. OnCreateView shows the name and first school, then starts two
 * requests without awaiting them: today's lessons for the class name, and behaviour and absences
 * for the behaviour tag, the justified and unjustified counts, their total and the comment. A
 * swipe refresh rebuilds the view and so sends both requests again. When the bottom navigation
 * shows another item, it is switched to the behaviour item.
 */
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models;
using SISMobileAndroid.Models.Response.Dashboard;
using SISMobileAndroid.Models.Response.Izostanci;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Ucenici;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
namespace SISMobileAndroid.Activities.Vladanje.Fragments
{
    public class VladanjeFragment : Android.Support.V4.App.Fragment
    {
        private string uloga;
        private TokenModel korisnik;
        private UceniciRoditeljaListModelItem odabraniUcenik;
        private SwipeRefreshLayout swipeRefreshLayout;
        private ImageView avatar;
        private TextView nazivUcenika;
        private TextView razredUcenika;
        private TextView skolaUcenika;
        /// <summary>
        /// Count and comment fields, filled from the behaviour response.
        /// </summary>
        private TextView opravdaniCasoviTxt, neopravdaniCasoviTxt, ukupnoIzostanakaTxt, komentarcontentTxt;
        private TextView vladanjeStatus;
        private CasoviDashboardListModel danasnjiCasovi;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments.GetString("uloga");

            var resource = Resource.String.SomethingWentWrong;
            var korisnikJson = Arguments.GetString("korisnik");
            // The text "null" is what Json.NET writes for a null object, so it counts as missing.
            if (korisnikJson != null && korisnikJson != "null")
            {
                this.korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikJson);
            }
            else
            {
                Toast.MakeText(Android.App.Application.Context, resource, ToastLength.Short).Show();
            }
            var odabraniUcenikJson = Arguments.GetString("odabraniUcenik");
            // Without the student only a toast is shown and odabraniUcenik stays unset.
            if (odabraniUcenikJson == null)
            {
                Toast.MakeText(Android.App.Application.Context, resource, ToastLength.Short).Show();
                return;
            }
            this.odabraniUcenik = JsonConvert.DeserializeObject<UceniciRoditeljaListModelItem>(odabraniUcenikJson);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            View view = inflater.Inflate(Resource.Layout.VladanjeFragment, container, false);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            swipeRefreshLayout.SetColorSchemeResources(Resource.Color.colorAccent, Resource.Color.colorPrimaryDark, Resource.Color.colorPrimary, Resource.Color.colorPrimaryLight);
            swipeRefreshLayout.Refresh += delegate
            {
                FragmentTransaction fragTransaction = FragmentManager.BeginTransaction();
                // Detaching and then attaching recreates the view, so OnCreateView runs again and
                // fetches the data again. The spinner is cleared at once because nothing here
                // waits for the requests.
                fragTransaction.Detach(this).Attach(this).Commit();
                swipeRefreshLayout.Refreshing = false;
            };
            nazivUcenika = view.FindViewById<TextView>(Resource.Id.nazivUcenika);
            razredUcenika = view.FindViewById<TextView>(Resource.Id.razredUcenika);
            skolaUcenika = view.FindViewById<TextView>(Resource.Id.skolaUcenika);
            vladanjeStatus = view.FindViewById<TextView>(Resource.Id.vladanjeStatus);

            opravdaniCasoviTxt = view.FindViewById<TextView>(Resource.Id.opravdaniCasovi);
            neopravdaniCasoviTxt = view.FindViewById<TextView>(Resource.Id.neopravdaniCasovi);
            ukupnoIzostanakaTxt = view.FindViewById<TextView>(Resource.Id.ukupnoIzostanaka);
            komentarcontentTxt = view.FindViewById<TextView>(Resource.Id.komentarcontent);

            nazivUcenika.Text = odabraniUcenik.ImeIPrezime;
            // Skole[0] is used here and in both requests, so the student needs at least one
            // school.
            var skolaNaziv = odabraniUcenik.Skole[0].SkolaNaziv;
            skolaUcenika.Text = skolaNaziv;

            // These start on the UI thread and are not awaited, so each resumes there after its
            // response and can set its own views. They may finish in either order.
            var vratiDanasnjeCasove = VratiDanasnjeCasoveUcenika();
            var vratiVladanje = VratiVladanjeUcenika();

            var title = GetText(Resource.String.Vladanje);
            (Activity as Activities.Main.MainActivity).SetToolbarBack(false, title);
            ((Activities.Main.MainActivity)Activity).SetTitle(Resource.String.Vladanje);
            // If the bottom navigation shows another item, the behaviour item is selected and the
            // top back stack entry is popped.
            if (((Activities.Main.MainActivity)Activity).navigation.SelectedItemId != Resource.Id.navigation_behaviour)
            {
                ((Activities.Main.MainActivity)Activity).navigation.SelectedItemId = Resource.Id.navigation_behaviour;
                FragmentManager.PopBackStack();
            }
            return view;
        }

        public async Task VratiVladanjeUcenika()
        {
            // A response that is not OK, or is empty, leaves the tag, counts and comment as they
            // are.
            ClientRequest request = new ClientRequest("vladanje/vladanje-izostanci", RestSharp.Method.GET);
            request.AddParameter("ucenikId", odabraniUcenik.Id, RestSharp.ParameterType.QueryString);
            request.AddParameter("skolaId", odabraniUcenik.Skole[0].SkolaId, RestSharp.ParameterType.QueryString);
            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                var izostanci = JsonConvert.DeserializeObject<VladanjeIzostanciModel>(response.Content);
                if (izostanci != null)
                {
                    // The behaviour grade, for example "vrlo dobro", becomes the tag "Vrlo dobro"
                    // on the ok background.
                    var tags = DajTag(izostanci.Vladanje);
                    vladanjeStatus.Text = tags.Text;
                    vladanjeStatus.SetBackgroundResource(tags.Boja);

                    opravdaniCasoviTxt.Text = izostanci.BrojOpravdanih.ToString();
                    neopravdaniCasoviTxt.Text = izostanci.BrojNeopravdanih.ToString();
                    // The total is the sum of both counts; for example 4 justified and 3
                    // unjustified show 7.
                    ukupnoIzostanakaTxt.Text = (izostanci.BrojOpravdanih + izostanci.BrojNeopravdanih).ToString();

                    komentarcontentTxt.Text = izostanci.Komentar;
                }
            }
        }
        public async Task VratiDanasnjeCasoveUcenika()
        {
            // The date is sent as month/day/year, e.g. 03/09/2024 for 9 March, whatever the device
            // culture; the class name comes from the first lesson in the result, if there is one.
            ClientRequest request = new ClientRequest("/edashboard/danasnji-casovi", RestSharp.Method.GET);
            request.AddParameter("datumRequesta", DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), RestSharp.ParameterType.QueryString);
            request.AddParameter("sve", true, RestSharp.ParameterType.QueryString);
            request.AddParameter("skolaId", odabraniUcenik.Skole.First().SkolaId, RestSharp.ParameterType.QueryString);
            request.AddParameter("osobaId", odabraniUcenik.Id, RestSharp.ParameterType.QueryString);

            var response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                danasnjiCasovi = JsonConvert.DeserializeObject<CasoviDashboardListModel>(response.Content);
                // On a day with no lessons, the class text stays as the layout had it.
                if (danasnjiCasovi != null && danasnjiCasovi.Items.Count > 0)
                {
                    razredUcenika.Text = danasnjiCasovi.Items[0].Odjeljenje;
                }
            }
        }
        /// <summary>
        /// Matches case-insensitively through ToLower on the device culture. Unknown values and no
        /// value show "Neobrađen" in the neutral colour. Absence statuses and behaviour grades
        /// share this one mapping.
        /// </summary>
        public IzostanakTagModel DajTag(string tag)
        {
            // A null tag falls through to the default because tag?.ToLower() gives null. For
            // example "LOŠE" lowers to "loše" and gets the wrong background.
            switch (tag?.ToLower())
            {
                case "opravdan":
                    return new IzostanakTagModel { Text = "Opravdan", Boja = Resource.Drawable.unset_tag_1dp };
                case "neopravdan":
                    return new IzostanakTagModel { Text = "Neopravdan", Boja = Resource.Drawable.wrong_tag_1dp };
                case "primjerno":
                    return new IzostanakTagModel { Text = "Primjerno", Boja = Resource.Drawable.ok_tag_1dp };
                case "vrlo dobro":
                    return new IzostanakTagModel { Text = "Vrlo dobro", Boja = Resource.Drawable.ok_tag_1dp };
                case "dobro":
                    return new IzostanakTagModel { Text = "Dobro", Boja = Resource.Drawable.ok_tag_1dp };
                case "zadovoljava":
                    return new IzostanakTagModel { Text = "Zadovoljava", Boja = Resource.Drawable.disabled_tag_1dp };
                case "loše":
                    return new IzostanakTagModel { Text = "Loše", Boja = Resource.Drawable.wrong_tag_1dp };
                default:
                    return new IzostanakTagModel { Text = "Neobrađen", Boja = Resource.Drawable.disabled_tag_1dp };
            }
        }
    }
}
