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
    /// Wraps one RestSharp request. Online, it stores each good answer in SQLite. Offline, it serves
    /// a GET the stored answer for the same url, parameters included.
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
            // Answers are kept under the full url, so another id or name never gets this one's.
            var kljuc = new RestRequest(Zahtjev.Method) { Resource = Klijent.BuildUri(Zahtjev).AbsoluteUri };
            if (konektovan)
            {
                IRestResponse odgovor = Klijent.Execute(Zahtjev);
                klijentskiOdgovor.Status = odgovor.StatusCode;
                klijentskiOdgovor.Content = odgovor.Content;
                // Only an OK answer is cached, unless its url and method pair is blacklisted, so an
                // error or a failed call never replaces a good answer.
                if (klijentskiOdgovor.Status == ClientResponseStatus.Ok && !lokalnaBaza.ZahtjevUBlackListi(Zahtjev))
                {
                    lokalnaBaza.SnimiZahtjevULokalnuBazu(klijentskiOdgovor.Content, kljuc);
                }
            }
            else if (Zahtjev.Method == Method.GET && !lokalnaBaza.ZahtjevUBlackListi(Zahtjev))   //offline  
            {
                // Only a GET is answered from the cache. A write made offline is never sent, so it
                // keeps the default status, which no check counts as success.
                klijentskiOdgovor.Content = lokalnaBaza.GetByUrl(kljuc.Resource);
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
            var kljuc = new RestRequest(Zahtjev.Method) { Resource = Klijent.BuildUri(Zahtjev).AbsoluteUri };
            if (konektovan)
            {
                var source = new System.Threading.CancellationTokenSource();
                IRestResponse odgovor = await Klijent.ExecuteTaskAsync(Zahtjev, source.Token);
                klijentskiOdgovor.Status = odgovor.StatusCode;
                klijentskiOdgovor.Content = odgovor.Content;

                // Same caching rule as Execute: store an OK answer unless blacklisted.
                if (klijentskiOdgovor.Status == ClientResponseStatus.Ok && !lokalnaBaza.ZahtjevUBlackListi(Zahtjev))
                {
                    lokalnaBaza.SnimiZahtjevULokalnuBazu(klijentskiOdgovor.Content, kljuc);
                }

            }
            else if (Zahtjev.Method == Method.GET && !lokalnaBaza.ZahtjevUBlackListi(Zahtjev))   //offline  
            {
                klijentskiOdgovor.Content = lokalnaBaza.GetByUrl(kljuc.Resource);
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
        /// NoContent passes here, for a server reply with no body. A write made offline is never
        /// sent and does not pass.
        /// </summary>
        public bool IsPostOk()
        {
            return Status == ClientResponseStatus.Ok || Status == ClientResponseStatus.NoContent;
        }
    }
}
