using Android.App;
using Android.Content;
using Android.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using SISMobileAndroid.SignalR;
using System;
using System.Threading.Tasks;
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Auth
{
    /// <summary>
    /// A url and method pair that is kept out of the offline cache.
    /// </summary>
    public class OfflineBlackList
    {
        public string Url { get; set; }
        public Method Method { get; set; }

        public OfflineBlackList(string url,Method method)
        {
            Url = url;
            Method = method;
        }
    }
    /// <summary>
    /// Standalone connectivity check that stores its last result in Konektovan.
    /// </summary>
    public class CheckInternet
    {
        public bool Konektovan { get; set; }
        public bool CheckInternetConection()
        {
            var connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            // Counts "connecting" as online, so a request may still fail while the link comes up.
            if (activeNetworkInfo != null && activeNetworkInfo.IsConnectedOrConnecting)
            {
                Konektovan = true;
            }
            else
            {
                Konektovan =false;
            }
            return Konektovan;

        }
    }

    /// <summary>
    /// Wraps one RestSharp request. Online, it stores each answer in SQLite. Offline, it serves the
    /// stored answer for the same resource.
    /// </summary>
    public class ClientRequest
    {
        public RestClient Klijent { get; set; }
        public RestRequest Zahtjev { get; set; }
        /// <summary>
        /// Static and shared by all requests. It must be set before a ClientRequest is built,
        /// because the header is copied at construction.
        /// </summary>
        public static string Token { get; set; }
        public static bool BackgroundProcesStarted;
        public static SignalRConnection signalRConnection;
        public bool konektovan;
        public ClientRequest(string url, Method method)
        {
            Klijent = new RestClient(Configuration.ApiUrl);
            Zahtjev = new RestRequest(url, method);
            Zahtjev.RequestFormat = DataFormat.Json;
            // Later changes to Token do not reach this request.
            Zahtjev.AddHeader("X-Auth-Token", Token);
        }

        /// <summary>
        /// Defaults to RequestBody, so a caller that wants a query parameter must pass the type.
        /// </summary>
        public void AddParameter(string name, object value, ParameterType type= ParameterType.RequestBody)
        {
            Zahtjev.AddParameter(name, value,type);
        }

        public void AddBody(object value)
        {
            Zahtjev.AddJsonBody(value);
        }
        public void AddHeader(string name, string value)
        {
            Zahtjev.AddHeader(name, value);
        }

        public ClientResponse Execute()
        {
            var klijentskiOdgovor = new ClientResponse();
            // Connectivity is checked once, before sending. Losing the network after this point is
            // not detected.
            CheckInternetConection();
            SQLiteConfig lokalnaBaza = new SQLiteConfig();
            if (konektovan)
            {
                IRestResponse odgovor = Klijent.Execute(Zahtjev);
                klijentskiOdgovor.Status = odgovor.StatusCode;
                klijentskiOdgovor.Content = odgovor.Content;
                // Any online answer is cached, whatever its status, unless its url and method pair
                // is blacklisted.
                if (!lokalnaBaza.ZahtjevUBlackListi(Zahtjev))
                {
                    lokalnaBaza.SnimiZahtjevULokalnuBazu(klijentskiOdgovor.Content, Zahtjev);
                }
            }
            else if (!lokalnaBaza.ZahtjevUBlackListi(Zahtjev))   //offline  
            {

                // The lookup uses Resource alone. Requests that differ only in parameters or body
                // share one cached answer.
                klijentskiOdgovor.Content = lokalnaBaza.GetByUrl(Zahtjev.Resource);
                klijentskiOdgovor.Status = ClientResponseStatus.FromOfflineDatabase;
                // No stored answer, so this is reported as NoContent, which IsOkNotEmpty treats as
                // a failure.
                if (klijentskiOdgovor.Content == null) //ako nema podatak u ofline bazi
                {
                    klijentskiOdgovor.Status = ClientResponseStatus.NoContent;
                }
            }
            return klijentskiOdgovor;

        }

        /// <summary>
        /// Same flow as Execute, but awaits the network call.
        /// </summary>
        public async Task<ClientResponse> ExecuteAsync()
        {
            var klijentskiOdgovor = new ClientResponse();
            CheckInternetConection();
            SQLiteConfig lokalnaBaza = new SQLiteConfig();
            if (konektovan)
            {
                var source = new System.Threading.CancellationTokenSource();
                IRestResponse odgovor = await Klijent.ExecuteTaskAsync(Zahtjev, source.Token);
                klijentskiOdgovor.Status = odgovor.StatusCode;
                klijentskiOdgovor.Content = odgovor.Content;

                // Same caching rule as Execute: store unless blacklisted.
                if (!lokalnaBaza.ZahtjevUBlackListi(Zahtjev))
                {
                    lokalnaBaza.SnimiZahtjevULokalnuBazu(klijentskiOdgovor.Content, Zahtjev);
                }

            }
            else if (!lokalnaBaza.ZahtjevUBlackListi(Zahtjev))   //offline  
            {
                klijentskiOdgovor.Content = lokalnaBaza.GetByUrl(Zahtjev.Resource);
                klijentskiOdgovor.Status = ClientResponseStatus.FromOfflineDatabase;
                if (klijentskiOdgovor.Content == null) //ako nema podatak u ofline bazi
                {
                    klijentskiOdgovor.Status = ClientResponseStatus.NoContent;
                }
            }

            return klijentskiOdgovor;

        }





        /// <summary>
        /// Sets konektovan for the current call.
        /// </summary>
        public void CheckInternetConection()
        {
            var connectivityManager = (ConnectivityManager)Android.App.Application.Context.GetSystemService(Context.ConnectivityService);
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            if (activeNetworkInfo != null && activeNetworkInfo.IsConnectedOrConnecting)
            {
                konektovan = true;
                return;
            }
            konektovan = false;

        }
    }

    public class ClientResponse
    {
        public string Content { get; set; }
        public ClientResponseStatus Status { get; set; }
        /// <summary>
        /// A cached answer counts as success here, just like a live 200.
        /// </summary>
        public bool IsOkNotEmpty()
        {
            return Status == ClientResponseStatus.Ok || Status == ClientResponseStatus.FromOfflineDatabase;
        }

        /// <summary>
        /// NoContent passes here. That covers a server reply with no body and an offline cache miss
        /// alike.
        /// </summary>
        public bool IsPostOk()
        {
            return Status == ClientResponseStatus.Ok || Status == ClientResponseStatus.NoContent;
        }
    }
}
