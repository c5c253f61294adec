/*
 * Shows the absences of the one class passed in the arguments and reloads them whenever the list
 * adapter reports that an absence was handled. UcitajIzostanke asks for the first page of up to
 * 100 absences for the class id with every filter left empty. It then shows or hides the
 * empty-state text and fetches the absence-reason code list. PrikaziIzostanke builds a new
 * IzostanciAdapter from both results and subscribes to its OnObradaIzostanka event, and that event
 * runs the whole sequence again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Adapters.Prisustvo.Razrednik;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Izostanci.Nastavnik;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.Response.Razredi;

namespace SISMobileAndroid.Activities.Odjeljenja.Fragments.Razrednik
{
    public class IzostanciRazrednikFragment : Android.Support.V4.App.Fragment
    {
        // data
        string uloga;
        TokenModel korisnik;

        /// <summary>
        /// Required: UcitajIzostanke builds its URL from odjeljenje.Id.
        /// </summary>
        RazredNastavnika odjeljenje;
        IzostanciRazredaListModel izostanci;

        // layout
        View view;
        ListView listaIzostanaka;
        TextView nemaIzostanakaText;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            uloga = Arguments?.GetString("uloga");

            string korisnikData = Arguments?.GetString("korisnik");
            int toastPoruka = Resource.String.ToastGreska;
            // A missing user only produces a toast and loading continues. A missing class also
            // returns, which leaves odjeljenje null.
            if (korisnikData == "null" || korisnikData == null)
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
            }
            else
                korisnik = JsonConvert.DeserializeObject<TokenModel>(korisnikData);

            string odjeljenjeData = Arguments?.GetString("odjeljenje");
            if (odjeljenjeData == "null" || odjeljenjeData == null)
            {
                Toast.MakeText(Application.Context, toastPoruka, ToastLength.Short).Show();
                return;
            }
            odjeljenje = JsonConvert.DeserializeObject<RazredNastavnika>(odjeljenjeData);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            view = inflater.Inflate(Resource.Layout.izostanci_razrednik_layout, container, false);

            listaIzostanaka = view.FindViewById<ListView>(Resource.Id.izostankiRazrednikListView);
            nemaIzostanakaText = view.FindViewById<TextView>(Resource.Id.NemaIzostanakaText);
            nemaIzostanakaText.Visibility = ViewStates.Gone;

            // Not awaited, so the view is returned at once and the list fills in when both
            // requests complete.
            UcitajIzostanke();

            return view;
        }

        public async Task UcitajIzostanke()
        {
            // provjera postojanja izostanaka u bazi
            var url = string.Format("izostanci/razred/{0}", odjeljenje.Id);
            ClientRequest clientRequest = new ClientRequest(url, Method.GET);
            // Empty dates, name and filter, with status 0, are sent as query values. Only page 1
            // with count 100 is requested, so the list holds at most 100 entries.
            clientRequest.AddParameter("datumOd", "", ParameterType.QueryString);
            clientRequest.AddParameter("datumDo", "", ParameterType.QueryString);
            clientRequest.AddParameter("statusIzostanka", 0, ParameterType.QueryString);
            clientRequest.AddParameter("imePrezime", "", ParameterType.QueryString);
            clientRequest.AddParameter("filter", "", ParameterType.QueryString);
            clientRequest.AddParameter("page", 1, ParameterType.QueryString);
            clientRequest.AddParameter("count", 100, ParameterType.QueryString);
            var response = await clientRequest.ExecuteAsync();

            if (response.IsOkNotEmpty())
            {
                izostanci = JsonConvert.DeserializeObject<IzostanciRazredaListModel>(response.Content);
                // The empty-state text reflects only the count of items on the page that was
                // returned.
                if (izostanci.Items.Count > 0)
                    nemaIzostanakaText.Visibility = ViewStates.Gone;
                else
                    nemaIzostanakaText.Visibility = ViewStates.Visible;

                // The reason list is fetched again on every successful load, including each reload
                // triggered by the adapter.
                var razloziIzostanka = await UcitajRazlogeIzostanka();
                PrikaziIzostanke(razloziIzostanka);
            }
        }

        public async Task<List<SifarnikModel>> UcitajRazlogeIzostanka()
        {
            ClientRequest clientRequest = new ClientRequest("sifarnik", Method.GET);
            clientRequest.AddParameter("sifarnik", "RazlogIzostanka", ParameterType.QueryString);
            var response = await clientRequest.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                return JsonConvert.DeserializeObject<List<SifarnikModel>>(response.Content);
            }
            // A failed or empty response yields null, and that null is passed on to the adapter as
            // is.
            return null;
        }

        public async Task PrikaziIzostanke(List<SifarnikModel> razloziIzostanka)
        {
            // Each load creates a new adapter and attaches a new handler to it, so a handled
            // absence always refreshes from the server rather than patching the list in place.
            listaIzostanaka.Adapter = new IzostanciAdapter(izostanci.Items, odjeljenje, razloziIzostanka);
            IzostanciAdapter adapter = (IzostanciAdapter)listaIzostanaka.Adapter;
            adapter.OnObradaIzostanka += (sender, e) =>
            {
                UcitajIzostanke();
            };
        }
    }
}
