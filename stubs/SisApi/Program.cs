// Stand-in for the school's API server and its SignalR hub: every route under /api is computed from the in-memory Podaci and the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

SisApi.SisServer.Main(args);

namespace SisApi
{
    public class Greska : Exception
    {
        public int Status;

        public Greska(int status, string poruka) : base(poruka)
        {
            Status = status;
        }
    }

    public class Prijava
    {
        public Korisnik K;
        public string Uloga;
        public int UlogaId;
    }

    public class Stanje
    {
        public Podaci P;
        public Dictionary<string, Prijava> Tokeni = new Dictionary<string, Prijava>();

        public Prijava PrijavaZa(HttpContext h)
        {
            lock (P)
            {
                return Tokeni.GetValueOrDefault(h.Request.Headers["X-Auth-Token"].ToString());
            }
        }
    }

    // The hub: a connection joins the group named by its token's user name.
    public class ObavjestenjaHub : Hub
    {
        readonly Stanje stanje;

        public ObavjestenjaHub(Stanje stanje)
        {
            this.stanje = stanje;
        }

        public override async Task OnConnectedAsync()
        {
            var prijava = stanje.PrijavaZa(Context.GetHttpContext());
            if (prijava == null)
            {
                Context.Abort();
                return;
            }
            await Groups.AddToGroupAsync(Context.ConnectionId, prijava.K.KorisnickoIme);
        }
    }

    record Ruta(string Metoda, Regex Uzorak, Func<Zahtjev, object> Akcija, bool Javna, bool Tekst);

    public static class SisServer
    {
        // Data(app) is the running server's live data; lock the returned Podaci while reading or changing it from a test.
        public static Podaci Data(WebApplication app)
        {
            return app.Services.GetRequiredService<Stanje>().P;
        }

        public static void Main(string[] args)
        {
            string url = "http://127.0.0.1:5080", data = "stubs/SisApi/seed.json";
            for (int i = 0; i < args.Length - 1; i++)
            {
                url = args[i] == "--urls" ? args[i + 1] : url;
                data = args[i] == "--data" ? args[i + 1] : data;
            }
            var app = StartAsync(url, File.ReadAllText(data)).GetAwaiter().GetResult();
            Console.WriteLine("SisApi: " + string.Join(", ", app.Urls.Select(u => u + "/api")));
            app.WaitForShutdown();
        }

        public static async Task<WebApplication> StartAsync(string url, string seedJson)
        {
            var b = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            b.WebHost.UseUrls(url);
            b.Logging.ClearProviders();
            b.Services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(2));
            b.Services.AddSingleton(new Stanje { P = Podaci.Ucitaj(seedJson) });
            b.Services.AddSignalR().AddJsonProtocol(o => o.PayloadSerializerOptions.PropertyNamingPolicy = null);
            var app = b.Build();
            app.Use(async (h, next) =>
            {
                var put = h.Request.Path.Value ?? "";
                if (put.StartsWith("/api/obavjestenjaHub", StringComparison.OrdinalIgnoreCase))
                {
                    if (h.RequestServices.GetRequiredService<Stanje>().PrijavaZa(h) == null)
                    {
                        h.Response.StatusCode = 401;
                        return;
                    }
                    await next();
                }
                else if (put.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
                {
                    await Obradi(h, put.Substring(4));
                }
                else
                {
                    await next();
                }
            });
            app.MapHub<ObavjestenjaHub>("/api/obavjestenjaHub");
            await app.StartAsync();
            return app;
        }

        // Adds a notification for a user and sends it over the hub (receiveMessage).
        public static Task Obavijesti(WebApplication app, string korisnickoIme, string poruka)
        {
            var z = new Zahtjev { P = Data(app) };
            lock (z.P)
            {
                z.Obavijesti(korisnickoIme, poruka);
            }
            return Posalji(app.Services, z.Slanje);
        }

        // Adds a notice and notifies every user who can read it.
        public static Task DodajObavjestenje(WebApplication app, Obavjestenje o)
        {
            var z = new Zahtjev { P = Data(app) };
            lock (z.P)
            {
                o.Id = o.Id == 0 ? z.P.NoviId() : o.Id;
                z.P.Obavjestenja.Add(o);
                foreach (var k in z.P.Korisnici.Where(k => k.Uloge.Any(u => new Zahtjev { P = z.P, K = k, Uloga = u }.VidiObavjestenje(o))))
                {
                    z.Obavijesti(k.KorisnickoIme, "Novo obavještenje: " + o.Naziv);
                }
            }
            return Posalji(app.Services, z.Slanje);
        }

        static async Task Posalji(IServiceProvider s, List<(string, string, object)> slanje)
        {
            var hub = s.GetRequiredService<IHubContext<ObavjestenjaHub>>();
            foreach (var (korisnik, metoda, poruka) in slanje)
            {
                await hub.Clients.Group(korisnik).SendAsync(metoda, poruka);
            }
        }

        static async Task Obradi(HttpContext h, string put)
        {
            var stanje = h.RequestServices.GetRequiredService<Stanje>();
            Match m = null;
            var ruta = Rute.FirstOrDefault(r => r.Metoda == h.Request.Method && (m = r.Uzorak.Match(put)).Success);
            if (ruta == null)
            {
                await Pisi(h, 404, "Nepoznata ruta", false);
                return;
            }
            var prijava = stanje.PrijavaZa(h);
            if (!ruta.Javna && prijava == null)
            {
                await Pisi(h, 401, "Niste prijavljeni", false);
                return;
            }
            var z = new Zahtjev { St = stanje, P = stanje.P, H = h, M = m, K = prijava?.K, Uloga = prijava?.Uloga, UlogaId = prijava?.UlogaId ?? 0 };
            var tijelo = await new StreamReader(h.Request.Body).ReadToEndAsync();
            object odgovor;
            int status = 200;
            try
            {
                if (tijelo.TrimStart().StartsWith("{"))
                {
                    z.B = (JObject)JToken.ReadFrom(new JsonTextReader(new StringReader(tijelo)) { DateParseHandling = DateParseHandling.None });
                }
                lock (stanje.P)
                {
                    odgovor = ruta.Akcija(z);
                }
            }
            catch (Greska g)
            {
                (status, odgovor) = (g.Status, g.Message);
                z.Slanje.Clear();
            }
            catch (Exception e)
            {
                (status, odgovor) = (e is JsonException ? 400 : 500, e.Message);
                Console.Error.WriteLine(e);
                z.Slanje.Clear();
            }
            await Posalji(h.RequestServices, z.Slanje);
            await Pisi(h, status, odgovor, ruta.Tekst);
        }

        static Task Pisi(HttpContext h, int status, object odgovor, bool tekst)
        {
            h.Response.StatusCode = status;
            h.Response.ContentType = tekst ? "text/plain; charset=utf-8" : "application/json; charset=utf-8";
            return h.Response.WriteAsync(tekst && odgovor is string s ? s : JsonConvert.SerializeObject(odgovor, Postavke));
        }

        static readonly JsonSerializerSettings Postavke = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified };

        static Ruta R(string metoda, string uzorak, Func<Zahtjev, object> akcija, bool javna = false, bool tekst = false)
        {
            return new Ruta(metoda, new Regex("^/?" + Regex.Replace(uzorak, @"\{(\w+)\}", "(?<$1>[^/]*)") + "/?$", RegexOptions.IgnoreCase), akcija, javna, tekst);
        }

        static readonly List<Ruta> Rute = new List<Ruta>
        {
            R("POST", "korisnici/{ki}/tokeni/provjerilozinku", z => z.ProvjeriLozinku(), true),
            R("POST", "korisnici/{ki}/tokeni", z => z.NoviToken(), true),
            R("POST", "sismobile/provjera-koda", z => z.ProvjeraKoda(), true, true),
            R("POST", "sismobile", z => z.KreirajRoditelja(), true, true),
            R("GET", "ednevnik/ucenici/skole-osobe", z => z.SkoleOsobe()),
            R("GET", "ednevnik/ucenici/ucenici-roditelja", z => z.UceniciRoditelja()),
            R("GET", "notifikacije", z => z.Notifikacije()),
            R("PUT", "notifikacije/otvori", z => z.OtvoriNotifikaciju()),
            R("GET", "razred/razredinastavnikarazrednika", z => z.RazrediNastavnika()),
            R("GET", "upload/{id}/base64", z => z.Slika()),
            R("GET", "korisnici/slika-korisnika", z => z.SlikaKorisnika()),
            R("GET", "korisnici/slika-ucenika", z => z.SlikaUcenika()),
            R("GET", "cas/sljedece-dvije-sedmice", z => z.DvijeSedmice()),
            R("GET", "edashboard/danasnji-casovi", z => z.DanasnjiCasovi()),
            R("GET", "dogadjaj", z => z.Dogadjaji()),
            R("GET", "edashboard/log", z => z.Aktivnosti()),
            R("GET", "edashboard/obavjestenja/{count}", z => z.ObavjestenjaKorisnika()),
            R("GET", "ocjeneudnevniku/ucenik/{id}", z => z.OcjeneUcenika()),
            R("GET", "vladanje/vladanje-izostanci", z => z.VladanjeIzostanci()),
            R("GET", "kalendar", z => z.Kalendar()),
            R("GET", "komunikacijskikanal", z => z.Kanali()),
            R("POST", "komunikacijskikanal", z => z.KreirajKanal()),
            R("GET", "komunikacijskikanal/pretraga-korisnika", z => z.PretragaKorisnika()),
            R("GET", "poruka", z => z.PorukeKanala()),
            R("POST", "poruka", z => z.PosaljiPoruku()),
            R("GET", "korisnici/jezik", z => new { Id = z.K.Jezik }),
            R("POST", "korisnici/jezik", z => z.PostaviJezik()),
            R("GET", "faq", z => z.Faq()),
            R("GET", "cas/vrati-jedan-mobilna", z => z.JedanCas()),
            R("GET", "metodskejedinice/nastavne-cjeline/{r}/{p}/{s}/{smjer}/{grupa}", z => z.NastavneCjeline()),
            R("POST", "metodskejedinice/dodaj", z => z.DodajMetodskuJedinicu()),
            R("POST", "cas/kreiraj-realizaciju-casa", z => z.RealizujCas()),
            R("GET", "ocjeneudnevniku", z => z.OcjeneRazreda()),
            R("POST", "ocjeneudnevniku", z => z.UnesiOcjenu()),
            R("GET", "sifarnik", z => z.Sifarnik()),
            R("GET", "izostanci/evidencija/razred/{r}/predmet/{p}/svrhaPredmetaId/{s}/grupaId/{g}", z => z.Evidencija()),
            R("POST", "izostanci/grupno", z => z.IzostanciGrupno()),
            R("GET", "ednevnik/ucenici/razred/{id}/upisaniucenici", z => z.UpisaniUcenici()),
            R("GET", "skole/vrste-vladanja/razred/{id}", z => z.VrsteVladanja()),
            R("GET", "izostanci/razred/{r}/ucenik/{u}", z => z.IzostanciUcenika()),
            R("POST", "vladanje", z => z.UnesiVladanje()),
            R("GET", "izostanci/razred/{id}", z => z.IzostanciRazreda()),
            R("POST", "izostanci/ucenikId/{u}/casId/{c}", z => z.ObradiIzostanak()),
            R("GET", "saradnjasaroditeljima/roditeljski-sastanci/{id}", z => z.Sastanci()),
            R("GET", "ednevnik/ucenici/ucenici-razreda/{id}", z => z.UceniciRazredaLista()),
            R("GET", "saradnjasaroditeljima/razred/{id}/informacije", z => z.Informacije()),
            R("POST", "saradnjasaroditeljima/kreiraj-roditeljski", z => z.SpasiSastanak(null)),
            R("POST", "saradnjasaroditeljima/azuriraj-roditeljski/{id}", z => z.SpasiSastanak(z.RI("id"))),
            R("GET", "saradnjasaroditeljima/{id}", z => z.Sastanak()),
            R("POST", "saradnjasaroditeljima/kreiraj-informacije", z => z.SpasiInformaciju(null)),
            R("POST", "saradnjasaroditeljima/azuriraj-informacije/{id}", z => z.SpasiInformaciju(z.RI("id"))),
        };
    }

    // One request: who asks (K, Uloga), its parameters and body, the data, and the hub messages to send afterwards.
    public class Zahtjev
    {
        public Stanje St;
        public Podaci P;
        public HttpContext H;
        public Match M;
        public JObject B;
        public Korisnik K;
        public string Uloga;
        public int UlogaId;
        public List<(string, string, object)> Slanje = new List<(string, string, object)>();
        static readonly string[] Statusi = { "Neobrađen", "Neopravdan", "Opravdan" };
        const string Svrha = "Redovna nastava";

        // Parameters, body values and dates.
        public string Q(string n)
        {
            var v = H.Request.Query[n].ToString();
            return v == "" || v == "null" ? null : v;
        }

        public int? QI(string n)
        {
            return int.TryParse(Q(n), out var v) ? v : null;
        }

        public int RI(string n)
        {
            return int.TryParse(M.Groups[n].Value, out var v) ? v : 0;
        }

        static JToken Pr(JToken o, string n)
        {
            var t = (o as JObject)?.GetValue(n, StringComparison.OrdinalIgnoreCase);
            return t == null || t.Type == JTokenType.Null ? null : t;
        }

        JToken T(string n)
        {
            return Pr(B, n);
        }

        string S(string n)
        {
            return T(n)?.ToString();
        }

        static int Br(JToken t, string[] imena = null)
        {
            if (t == null)
            {
                return 0;
            }
            if (t.Type == JTokenType.Integer || t.Type == JTokenType.Float)
            {
                return (int)(double)t;
            }
            return int.TryParse(t.ToString(), out var v) ? v : Math.Max(0, Array.FindIndex(imena ?? new string[0], x => string.Equals(x, t.ToString(), StringComparison.OrdinalIgnoreCase)));
        }

        int I(string n)
        {
            return Br(T(n));
        }

        bool Bo(string n)
        {
            return string.Equals(S(n), "true", StringComparison.OrdinalIgnoreCase);
        }

        static List<int> Ids(JToken t)
        {
            return t is JArray a ? a.Select(x => Br(x)).ToList() : new List<int>();
        }

        static List<JToken> Niz(JToken t)
        {
            return t is JArray a ? a.ToList() : new List<JToken>();
        }

        // Month-first dates in any separator (the app formats "MM/dd/yyyy" in its own culture), ISO dates, or a date that stands for a local day ("...T00:00:00.000Z").
        public static DateTime? Datum(string s)
        {
            var m = Regex.Match(s ?? "", @"^(\d{1,2})\D(\d{1,2})\D(\d{4})\.?(?:\D+(\d{1,2}:\d{2}))?");
            if (m.Success)
            {
                var t = m.Groups[4].Success ? " " + m.Groups[4].Value : "";
                return DateTime.TryParseExact(m.Groups[3].Value + "-" + m.Groups[1].Value + "-" + m.Groups[2].Value + t, new[] { "yyyy-M-d", "yyyy-M-d H:mm" },
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
            }
            m = Regex.Match(s ?? "", @"^(\d{4}-\d{2}-\d{2})(T00:00:00(\.0+)?Z?)?$");
            if (m.Success)
            {
                return DateTime.ParseExact(m.Groups[1].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var p) ? p : null;
        }

        DateTime? DatumQ(string n)
        {
            return Datum(Q(n))?.Date;
        }

        DateTime? DatumB(string n)
        {
            return Datum(S(n))?.Date;
        }

        // Lookups and access rules.
        public Korisnik Kor(string ki)
        {
            return P.Korisnici.FirstOrDefault(k => string.Equals(k.KorisnickoIme, ki, StringComparison.OrdinalIgnoreCase));
        }

        string Ime(string ki)
        {
            return Kor(ki)?.PunoIme ?? ki;
        }

        Ucenik Ucen(int id)
        {
            return P.Ucenici.FirstOrDefault(u => u.Id == id);
        }

        Razred Raz(int id)
        {
            return P.Razredi.FirstOrDefault(r => r.Id == id) ?? throw new Greska(404, "Razred ne postoji");
        }

        Cas CasPo(int id)
        {
            return P.Casovi.FirstOrDefault(c => c.Id == id);
        }

        string Predmet(int id)
        {
            return P.Predmeti.FirstOrDefault(p => p.Id == id)?.Naziv;
        }

        Sifra Skola(int id)
        {
            return P.Skole.FirstOrDefault(s => s.Id == id) ?? new Sifra { Id = id, Naziv = "" };
        }

        VrstaVladanja VrstaVl(int? id)
        {
            return P.VrsteVladanja.FirstOrDefault(v => v.Id == id);
        }

        NastavnaCjelina Cjelina(int id)
        {
            return P.NastavneCjeline.FirstOrDefault(n => n.Id == id);
        }

        int UlogaIdPo(string naziv)
        {
            return P.Uloge.FirstOrDefault(u => u.Naziv == naziv)?.Id ?? 0;
        }

        bool Predaje(Razred r)
        {
            return r.Razrednik == K.KorisnickoIme || r.Predmeti.Any(p => p.Nastavnik == K.KorisnickoIme);
        }

        IEnumerable<int> Vlastiti()
        {
            return K.Djeca.Concat(K.UcenikId.HasValue ? new[] { K.UcenikId.Value } : new int[0]).Distinct().Where(id => Ucen(id) != null);
        }

        HashSet<int> Vidljivi()
        {
            return Vlastiti().Concat(P.Ucenici.Where(u => P.Razredi.Any(r => r.Id == u.RazredId && Predaje(r))).Select(u => u.Id)).ToHashSet();
        }

        Ucenik Uc(int id)
        {
            var u = Ucen(id) ?? throw new Greska(404, "Učenik ne postoji");
            return Vidljivi().Contains(id) ? u : throw new Greska(403, "Nemate pristup podacima ovog učenika");
        }

        Razred RazNastavnika(int id)
        {
            var r = Raz(id);
            return Predaje(r) ? r : throw new Greska(403, "Ne predajete u ovom razredu");
        }

        Razred RazRazrednika(int id)
        {
            var r = Raz(id);
            return r.Razrednik == K.KorisnickoIme ? r : throw new Greska(403, "Niste razrednik ovog razreda");
        }

        List<Ucenik> UceniciRazreda(int razredId)
        {
            return P.Ucenici.Where(u => u.RazredId == razredId).OrderBy(u => u.Prezime).ThenBy(u => u.Ime).ToList();
        }

        // The pupils a screen is about: the named one, else a teacher's pupils or the user's own, at the school.
        List<Ucenik> UceniciZa(int? skolaId, int? ucenikId)
        {
            if (ucenikId > 0)
            {
                return new List<Ucenik> { Uc(ucenikId.Value) };
            }
            return (Uloga == "Nastavnik" ? Vidljivi() : Vlastiti()).Select(Ucen).Where(u => skolaId == null || Raz(u.RazredId).SkolaId == skolaId).ToList();
        }

        IEnumerable<Cas> CasoviZa(int? skolaId, int? ucenikId)
        {
            if (!(ucenikId > 0) && Uloga == "Nastavnik")
            {
                return P.Casovi.Where(c => c.Nastavnik == K.KorisnickoIme && (skolaId == null || Raz(c.RazredId).SkolaId == skolaId));
            }
            var razredi = UceniciZa(skolaId, ucenikId).Select(u => u.RazredId).ToHashSet();
            return P.Casovi.Where(c => razredi.Contains(c.RazredId));
        }

        HashSet<int> RazrediZa(int? ucenikId)
        {
            if (!(ucenikId > 0) && Uloga == "Nastavnik")
            {
                return P.Razredi.Where(Predaje).Select(r => r.Id).ToHashSet();
            }
            return UceniciZa(null, ucenikId).Select(u => u.RazredId).ToHashSet();
        }

        IEnumerable<Sifra> SkoleKorisnika()
        {
            var ids = Vlastiti().Select(id => Raz(Ucen(id).RazredId).SkolaId).Concat(P.Razredi.Where(Predaje).Select(r => r.SkolaId)).ToHashSet();
            return P.Skole.Where(s => ids.Contains(s.Id));
        }

        public bool VidiObavjestenje(Obavjestenje o)
        {
            return (o.SkolaId == null || SkoleKorisnika().Any(s => s.Id == o.SkolaId)) && (o.Uloge.Count == 0 || o.Uloge.Contains(Uloga));
        }

        // Notifications: stored, then sent over the hub once the request is done.
        public void Obavijesti(string korisnik, string poruka)
        {
            var n = new Notifikacija { Id = P.NoviId(), Korisnik = korisnik, Poruka = poruka, Datum = DateTime.Now };
            P.Notifikacije.Add(n);
            Slanje.Add((korisnik, "receiveMessage", NotifikacijaDto(n)));
        }

        void ObavijestiUcenika(Ucenik u, string poruka)
        {
            foreach (var k in P.Korisnici.Where(k => k.UcenikId == u.Id || k.Djeca.Contains(u.Id)))
            {
                Obavijesti(k.KorisnickoIme, poruka);
            }
        }

        static object NotifikacijaDto(Notifikacija n)
        {
            return new { DatumKreiranja = (DateTime?)n.Datum, DatumIzmjene = (DateTime?)null, n.Poruka, n.Otvorena, NotifikacijaId = n.Id };
        }

        // Login and registration.
        Korisnik ProvjeriKorisnika()
        {
            var k = Kor(Uri.UnescapeDataString(M.Groups["ki"].Value));
            return k != null && k.Lozinka == S("lozinka") ? k : throw new Greska(400, "Pogrešno korisničko ime ili lozinka");
        }

        public object ProvjeriLozinku()
        {
            return new { Items = ProvjeriKorisnika().Uloge.Select(u => new { Id = UlogaIdPo(u), Naziv = u, VrijednostUAplikaciji = (int?)null }).ToList() };
        }

        public object NoviToken()
        {
            var k = ProvjeriKorisnika();
            var uloga = I("ulogaId") == 0 ? k.Uloge.FirstOrDefault() : k.Uloge.FirstOrDefault(u => UlogaIdPo(u) == I("ulogaId"));
            if (uloga == null)
            {
                throw new Greska(400, "Korisnik nema tu ulogu");
            }
            var token = Guid.NewGuid().ToString("N");
            St.Tokeni[token] = new Prijava { K = k, Uloga = uloga, UlogaId = UlogaIdPo(uloga) };
            var sada = DateTime.Now;
            return new
            {
                Id = token, DatumKreiranja = sada, DatumIsteka = sada.AddYears(1), PosljednjiIp = H.Connection.RemoteIpAddress?.ToString(),
                PosljedniKlijent = H.Request.Headers.UserAgent.ToString(), DatumZadnjeAkcije = sada, Tip = 3, UlogaId = UlogaIdPo(uloga), Uloga = uloga,
                FrontendModul = (string)null, FrontendModulNaslov = (string)null,
                Vlasnik = new
                {
                    k.Id, k.KorisnickoIme, k.Email, TrenutnaUlogaId = UlogaIdPo(uloga), k.PunoIme, DatumKreiranja = (DateTime?)k.DatumKreiranja, Onemogucen = false,
                    SlikaProfilaDokumentId = k.SlikaId, Jezik = (int?)k.Jezik, SkolaRetroaktivniUnosOcjena = false
                }
            };
        }

        Ucenik UcenikPoKodu(string kod, string eid)
        {
            return P.Ucenici.FirstOrDefault(u => u.SisKod != null && string.Equals(u.SisKod, kod?.Trim(), StringComparison.OrdinalIgnoreCase) && u.EID == eid?.Trim())
                ?? throw new Greska(400, "Pogrešan kod ili EID učenika");
        }

        public object ProvjeraKoda()
        {
            return new { Ucenik = UcenikPoKodu(S("SisKod"), S("EID")).Id };
        }

        public object KreirajRoditelja()
        {
            var u = UcenikPoKodu(S("Siskod"), S("EID"));
            var ki = S("KorisnickoIme")?.Trim();
            if (string.IsNullOrEmpty(ki) || string.IsNullOrEmpty(S("Lozinka")))
            {
                throw new Greska(400, "Korisničko ime i lozinka su obavezni");
            }
            if (S("Lozinka") != S("PonovljenaLozinka"))
            {
                throw new Greska(400, "Lozinke se ne podudaraju");
            }
            if (Kor(ki) != null)
            {
                throw new Greska(400, "Korisničko ime je zauzeto");
            }
            P.Korisnici.Add(new Korisnik
            {
                Id = P.NoviId(), KorisnickoIme = ki, Lozinka = S("Lozinka"), PunoIme = S("PunoIme") ?? ki, Email = S("Email"), Uloge = { "Roditelj" },
                Djeca = { u.Id }, DatumKreiranja = DateTime.Now
            });
            return "Korisnički račun je kreiran";
        }

        // The user's schools, pupils, notifications, classes, pictures, language, FAQ.
        public object SkoleOsobe()
        {
            return new { Items = SkoleKorisnika().Select(s => new { s.Id, Sifra = s.Id.ToString(), s.Naziv, Aktivan = true }).ToList() };
        }

        public object UceniciRoditelja()
        {
            return new
            {
                FilterLista = Vlastiti().Select(Ucen).Select(u =>
                {
                    var r = Raz(u.RazredId);
                    var s = Skola(r.SkolaId);
                    var upis = new { r.Id, SkolaId = s.Id, SkolaNaziv = s.Naziv, UcenikId = u.Id, UcenikNaziv = u.ImeIPrezime, DatumOd = DateTime.Today.AddYears(-1), DatumDo = (DateTime?)null, Status = 0 };
                    return new { u.Id, u.ImeIPrezime, Skole = new[] { upis } };
                }).ToList()
            };
        }

        public object Notifikacije()
        {
            var moje = P.Notifikacije.Where(n => n.Korisnik == K.KorisnickoIme).OrderByDescending(n => n.Datum).ThenByDescending(n => n.Id).ToList();
            return new { Items = moje.Take(QI("count") ?? 100).Select(NotifikacijaDto).ToList(), Neotvorenih = moje.Count(n => !n.Otvorena) };
        }

        public object OtvoriNotifikaciju()
        {
            var n = P.Notifikacije.FirstOrDefault(x => x.Id == I("NotifikacijaId") && x.Korisnik == K.KorisnickoIme) ?? throw new Greska(404, "Notifikacija ne postoji");
            n.Otvorena = true;
            return true;
        }

        object OdjeljenjeDto(Razred r, int predmetId)
        {
            return new
            {
                r.Id, RazredOdjeljenje = r.Naziv, AktivnoPolugodisteId = (int?)P.AktivnoPolugodiste, PredmetId = predmetId, Predmet = Predmet(predmetId),
                SmjerId = r.Smjerovi.Select(s => (int?)s.Id).ToArray(), Smjerovi = r.Smjerovi.Select(s => new { s.Id, s.Naziv }).ToList(), SvrhaPredmetaId = 1,
                SvrhaPredmeta = Svrha, Razrednik = Ime(r.Razrednik), GrupaId = (int?)null, Grupa = (string)null
            };
        }

        public object RazrediNastavnika()
        {
            var razredi = P.Razredi.Where(r => QI("skolaId") == null || r.SkolaId == QI("skolaId")).ToList();
            return new
            {
                RazrediNastavnika = razredi.SelectMany(r => r.Predmeti.Where(p => p.Nastavnik == K.KorisnickoIme).Select(p => OdjeljenjeDto(r, p.PredmetId))).ToList(),
                RazrediRazrednika = razredi.Where(r => r.Razrednik == K.KorisnickoIme).Select(r => OdjeljenjeDto(r, 0)).ToList()
            };
        }

        public object Slika()
        {
            return P.Slike.TryGetValue(RI("id"), out var b) ? new { Base64Value = "data:image/png;base64," + b, DatumIzmjene = (DateTime?)DateTime.Today } : throw new Greska(404, "Slika ne postoji");
        }

        public object SlikaKorisnika()
        {
            return new { SlikaId = Kor(Q("korisnickoIme"))?.SlikaId };
        }

        public object SlikaUcenika()
        {
            var ime = Q("imePrezime") ?? "";
            return new { SlikaId = Vidljivi().Select(Ucen).FirstOrDefault(u => ime == u.Ime + " " + u.Prezime || ime == u.Prezime + " " + u.Ime)?.SlikaId };
        }

        public object PostaviJezik()
        {
            K.Jezik = I("Id") >= 0 && I("Id") <= 2 ? I("Id") : throw new Greska(400, "Nepoznat jezik");
            return new { Id = K.Jezik };
        }

        public object Faq()
        {
            return new
            {
                Items = P.Faq.Select((g, i) => new
                {
                    g.Id, g.Naziv, Poredak = i + 1, Otvoren = false,
                    Pitanja = g.Pitanja.Select((q, j) => new { Id = g.Id * 100 + j + 1, q.Pitanje, q.Odgovor, Poredak = j + 1 }).ToList()
                }).ToList()
            };
        }

        // Lessons, the dashboard and the calendar.
        int CasGodine(Cas c)
        {
            return P.Casovi.Count(x => x.RazredId == c.RazredId && x.PredmetId == c.PredmetId && x.Datum <= c.Datum);
        }

        Dictionary<string, object> CasDto(Cas c)
        {
            var r = Raz(c.RazredId);
            var mj = P.MetodskeJedinice.Where(m => c.MetodskeJedinice.Contains(m.Id)).ToList();
            return new Dictionary<string, object>
            {
                ["Id"] = c.Id, ["CasRealizacijaId"] = c.Realizovano ? c.Id : null, ["SemestarId"] = P.AktivnoPolugodiste, ["PredmetId"] = c.PredmetId,
                ["Predmet"] = Predmet(c.PredmetId), ["SmjerIds"] = r.Smjerovi.Select(s => s.Id).ToArray(), ["SmjerId"] = r.Smjerovi.Select(s => s.Id).FirstOrDefault(),
                ["Smjerovi"] = r.Smjerovi.Select(s => new { s.Id, SmjerId = s.Id, Smjer = s.Naziv, CasId = c.Id }).ToList(), ["Datum"] = c.Datum,
                ["VrijemeOd"] = c.Od, ["VrijemeDo"] = c.Do, ["CasPeriodRedniBroj"] = c.Redni, ["UnesenoPrisustvo"] = c.UnesenoPrisustvo, ["RucnaIzmjena"] = false,
                ["NastavneCjeline"] = mj.Select(m => Cjelina(m.CjelinaId)?.Naziv).Distinct().ToList(), ["Odjeljenje"] = r.Naziv,
                ["MetodskeJediniceId"] = c.MetodskeJedinice, ["MetodskeJedinice"] = mj.Select(m => m.Naziv).ToList(), ["Realizovano"] = c.Realizovano,
                ["HoverCas"] = false, ["Klikan"] = false, ["RazredId"] = c.RazredId, ["NijeOdrzan"] = false, ["CasGodine"] = CasGodine(c),
                ["SvrhaPredmeta"] = Svrha, ["SvrhaPredmetaId"] = 1, ["Nastavnik"] = Ime(c.Nastavnik), ["GrupaId"] = c.GrupaId,
                ["SmjerMetodskeJedinice"] = c.SmjerMetodskeJedinice.Select(x => new { SmjerId = x.Key, Smjer = r.Smjerovi.FirstOrDefault(s => s.Id == x.Key)?.Naziv,
                    MetodskeJediniceId = x.Value, MetodskeJedinice = mj.Where(m => x.Value.Contains(m.Id)).Select(m => m.Naziv).ToList() }).ToList()
            };
        }

        public object DvijeSedmice()
        {
            var od = DatumQ("datumRequesta") ?? DateTime.Today;
            var casovi = CasoviZa(QI("skolaId"), QI("ucenikId")).Where(c => c.Datum >= od && c.Datum < od.AddDays(14)).OrderBy(c => c.Datum).ToList();
            var dani = Enumerable.Range(0, 14).Select(i => od.AddDays(i))
                .Select(d => new { Datum = d, Klikan = d == od, Casovi = casovi.Where(c => c.Datum.Date == d).Select(CasDto).ToList() }).ToList();
            return new
            {
                NaredneSedmicePeriod = od.ToString("dd.MM.yyyy.") + " - " + od.AddDays(13).ToString("dd.MM.yyyy."),
                Items = new[] { new { Order = 1, Dani = dani.Take(7).ToList() }, new { Order = 2, Dani = dani.Skip(7).ToList() } }
            };
        }

        public object DanasnjiCasovi()
        {
            var d = DatumQ("datumRequesta") ?? DateTime.Today;
            // osobaId names the pupil (0: all of the user's own).
            return new { Items = CasoviZa(QI("skolaId"), QI("ucenikId") ?? QI("osobaId")).Where(c => c.Datum.Date == d).OrderBy(c => c.Datum).Select(CasDto).ToList() };
        }

        DateTime Pocetak(Dogadjaj e)
        {
            return e.Od != null && e.Datum.TimeOfDay == TimeSpan.Zero ? e.Datum.Add(TimeSpan.Parse(e.Od, CultureInfo.InvariantCulture)) : e.Datum;
        }

        IEnumerable<Dogadjaj> DogadjajiZa(int? skolaId, DateTime od, DateTime doDatuma)
        {
            var razredi = RazrediZa(QI("ucenikId"));
            return P.Dogadjaji.Where(e => (skolaId == null || e.SkolaId == skolaId) && e.Datum.Date >= od && e.Datum.Date <= doDatuma && (e.RazredId == null || razredi.Contains(e.RazredId.Value)))
                .OrderBy(Pocetak);
        }

        public object Dogadjaji()
        {
            return new
            {
                Items = DogadjajiZa(QI("skolaId"), DatumQ("datumOd") ?? DateTime.Today, DateTime.MaxValue).Select(e =>
                {
                    var v = P.VrsteDogadjaja.FirstOrDefault(x => x.Id == e.VrstaId) ?? new Sifra { Naziv = "Događaj" };
                    return new
                    {
                        e.Id, e.Naziv, e.Kreirao, KreiraoUlogaId = 0, Datum = Pocetak(e), VrijemeOd = e.Od ?? "", VrijemeDo = e.Do ?? "", VrstaDogadjajaId = (int?)e.VrstaId,
                        VrstaDogadjaja = new { v.Id, Sifra = v.Id.ToString(), v.Naziv, Vrijednost = (int?)null, v.Boja }, e.Mjesto,
                        Ucesnici = e.RazredId == null ? new List<string>() : new List<string> { Raz(e.RazredId.Value).Naziv }, e.CijeliDan
                    };
                }).ToList()
            };
        }

        public object Aktivnosti()
        {
            var ids = UceniciZa(QI("skolaId"), QI("ucenikId")).Select(u => u.Id).ToHashSet();
            var stavke = P.Ocjene.Where(o => ids.Contains(o.UcenikId) && !o.Zakljucna).Select(o => (o.Datum, Tag: "ocjena", o.UcenikId, Vrsta: Predmet(o.PredmetId) + ": " + (o.Opisna ?? o.Vrijednost.ToString())))
                .Concat(P.Izostanci.Where(i => ids.Contains(i.UcenikId)).Select(i => (i.Datum, Tag: "izostanak", i.UcenikId, Vrsta: Predmet(i.PredmetId) + ": " + Statusi[i.Status])))
                .Concat(P.Vladanja.Where(v => ids.Contains(v.UcenikId)).Select(v => (v.Datum, Tag: "vladanje", v.UcenikId, Vrsta: VrstaVl(v.VrstaId)?.Naziv)))
                .OrderByDescending(x => x.Datum);
            int n = QI("count") ?? 10, str = Math.Max(1, QI("page") ?? 1);
            return new
            {
                Items = stavke.Skip((str - 1) * n).Take(n).Select(x => new
                {
                    x.Tag, Name = new { Ime = Ucen(x.UcenikId).ImeIPrezime, x.Vrsta, Odjeljenje = Raz(Ucen(x.UcenikId).RazredId).Naziv, Datum = (DateTime?)x.Datum }
                }).ToList()
            };
        }

        public object ObavjestenjaKorisnika()
        {
            return new
            {
                Items = P.Obavjestenja.Where(VidiObavjestenje).OrderByDescending(o => o.Datum).Take(RI("count") > 0 ? RI("count") : 10).Select(o => new
                {
                    o.Id, KorisnickoIme = o.Autor, o.Naziv, o.Sadrzaj, VrijemeObjavljivanja = o.Datum, VrijemeIsteka = (DateTime?)null, o.SkolaId,
                    OdabraneUloge = o.Uloge.Select(UlogaIdPo).ToList()
                }).ToList()
            };
        }

        public object Kalendar()
        {
            int? s = QI("skolaId"), razredId = QI("razredId"), predmetId = QI("predmetId");
            var od = DatumQ("datumOd") ?? DateTime.Today;
            var doDatuma = DatumQ("datumDo") ?? od.AddMonths(1);
            var lista = CasoviZa(s, QI("ucenikId")).Where(c => c.Datum.Date >= od && c.Datum.Date <= doDatuma && (razredId == null || c.RazredId == razredId) && (predmetId == null || c.PredmetId == predmetId))
                .OrderBy(c => c.Datum).Select(c => Kal(c.Datum, "cas", Predmet(c.PredmetId), Raz(c.RazredId).Naziv, c.Id, c)).ToList();
            lista.AddRange(DogadjajiZa(s, od, doDatuma).Select(e => Kal(Pocetak(e), "dogadjaj", e.Naziv, e.RazredId == null ? "Cijela škola" : Raz(e.RazredId.Value).Naziv, e.Id, null)));
            lista.AddRange(P.NeradniDani.Where(n => (s == null || n.SkolaId == s) && n.Datum.Date >= od && n.Datum.Date <= doDatuma).Select(n => Kal(n.Datum.Date, "neradniDan", n.Naziv, null, 0, null)));
            return lista;
        }

        object Kal(DateTime d, string tip, string naslov, string razred, int id, Cas c)
        {
            return new
            {
                Data = new
                {
                    Title = new[] { naslov }, Color = tip == "cas" ? "#1e88e5" : tip == "dogadjaj" ? "#43a047" : "#e53935", Type = tip,
                    RazredOdjeljenje = razred == null ? new string[0] : new[] { razred }, Id = id, CasGodine = c == null ? (int?)null : CasGodine(c), Upozorenje = false,
                    NijeOdrzan = (bool?)false, PocetakCasa = d, KrajCasa = c == null ? d : c.Datum.Date.Add(TimeSpan.Parse(c.Do, CultureInfo.InvariantCulture)),
                    Predmet = c == null ? null : Predmet(c.PredmetId), PredmetId = c?.PredmetId ?? 0, SmjerId = 0, RazredId = c?.RazredId ?? 0,
                    SemestarId = P.AktivnoPolugodiste, SvrhaPredmeta = Svrha, SvrhaPredmetaId = 1
                },
                Schedule = new
                {
                    Year = new[] { d.Year }, Month = new[] { d.Month - 1 }, DayOfMonth = new[] { d.Day }, DayOfWeek = new[] { (int)d.DayOfWeek },
                    Duration = c == null ? 1.0 : 45.0, DurationUnit = c == null ? "days" : "minutes", Times = new[] { new { Hour = d.Hour, Minute = d.Minute } }
                }
            };
        }

        // Grades, conduct and absences of a pupil.
        static decimal? Prosjek(IEnumerable<Ocjena> ocjene)
        {
            var v = ocjene.Where(o => o.Opisna == null && o.Vrijednost > 0).Select(o => (decimal)o.Vrijednost).ToList();
            return v.Count == 0 ? null : Math.Round(v.Average(), 2);
        }

        object OcjenaDto(Ocjena o)
        {
            return new
            {
                o.Id, Ocjena = o.Vrijednost, DatumUnosa = o.Datum, VrstaOcjene = P.VrsteOcjena.FirstOrDefault(v => v.Id == o.VrstaId)?.Naziv, OpisnaOcjena = o.Opisna,
                Info = false, DioProsjeka = o.Opisna == null, o.Komentar, VrstaOcjeneUDnevnikuId = o.VrstaId, o.UcenikId, PredmetSemestraId = o.PredmetId,
                AritmetickaSredina = 0m, PolugodisteId = o.Polugodiste, Modul = P.Moduli.FirstOrDefault(m => m.Id == o.ModulId)?.Naziv
            };
        }

        object ZakljucnaDto(Ocjena z)
        {
            return z == null ? null : new
            {
                z.Id, z.PredmetId, Naziv = Predmet(z.PredmetId), Ocjena = (int?)z.Vrijednost, OpisnaOcjena = z.Opisna, StvarniPredmetId = z.PredmetId,
                DioProsjeka = (bool?)true, PolugodisteId = z.Polugodiste, z.UcenikId, Datum = (DateTime?)z.Datum, z.Komentar, DaLiOpisnaOcjena = z.Opisna != null
            };
        }

        static string Polugodiste(int p)
        {
            return p == 1 ? "Prvo polugodište" : "Drugo polugodište";
        }

        public object OcjeneUcenika()
        {
            var u = Uc(RI("id"));
            var r = Raz(u.RazredId);
            return new
            {
                RazredId = r.Id,
                Items = new[] { 1, 2 }.Select(pg =>
                {
                    var oc = P.Ocjene.Where(o => o.UcenikId == u.Id && o.Polugodiste == pg).ToList();
                    var zakljucne = oc.Where(o => o.Zakljucna).ToList();
                    return new
                    {
                        Polugodiste = pg, Naziv = Polugodiste(pg), Aktivno = pg == P.AktivnoPolugodiste, AritmetickaSredina = Prosjek(zakljucne),
                        Predmeti = r.Predmeti.Select(p => new
                        {
                            Naziv = Predmet(p.PredmetId), Prosjek = Prosjek(oc.Where(o => o.PredmetId == p.PredmetId && !o.Zakljucna)),
                            ZakljucnaOcjena = ZakljucnaDto(zakljucne.FirstOrDefault(o => o.PredmetId == p.PredmetId)), OcjenaSaPopravnog = (int?)null,
                            Ocjene = oc.Where(o => o.PredmetId == p.PredmetId && !o.Zakljucna).OrderBy(o => o.Datum).Select(OcjenaDto).ToList()
                        }).ToList()
                    };
                }).ToList()
            };
        }

        public object VladanjeIzostanci()
        {
            var u = Uc(QI("ucenikId") ?? 0);
            var v = P.Vladanja.FirstOrDefault(x => x.UcenikId == u.Id);
            var iz = P.Izostanci.Where(i => i.UcenikId == u.Id).OrderByDescending(i => i.Datum).ToList();
            return new
            {
                u.Id, ImePrezime = u.ImeIPrezime, KorisnickoIme = P.Korisnici.FirstOrDefault(k => k.UcenikId == u.Id)?.KorisnickoIme, u.SlikaId,
                UcenikOdjeljenjeNaziv = Raz(u.RazredId).Naziv, VladanjeId = v?.VrstaId ?? 0, Vladanje = VrstaVl(v?.VrstaId)?.Naziv ?? "",
                BrojOpravdanih = iz.Count(i => i.Status == 2), BrojNeopravdanih = iz.Count(i => i.Status == 1), Komentar = v?.Komentar,
                Items = new[]
                {
                    new
                    {
                        Items = iz.Select(i => new
                        {
                            i.PredmetId, Predmet = Predmet(i.PredmetId), StatusIzostanka = Statusi[i.Status], DatumIzostanka = i.Datum, i.Komentar, i.KomentarObrade,
                            Nastavnik = Ime(CasPo(i.CasId)?.Nastavnik)
                        }).ToList()
                    }
                }
            };
        }

        // Messages.
        object KorisnikPoruke(string ki)
        {
            var k = Kor(ki);
            return new { ImePrezime = k?.PunoIme ?? ki, Oznaka = k?.Uloge.FirstOrDefault(), KorisnickoIme = ki };
        }

        object KanalDto(Kanal k)
        {
            var z = P.Poruke.Where(p => p.KanalId == k.Id).OrderBy(p => p.Datum).ThenBy(p => p.Id).LastOrDefault();
            return new { k.Id, Korisnici = k.Korisnici.Select(KorisnikPoruke).ToList(), SadrzajZadnjePoruke = z?.Sadrzaj, VrijemeZadnjePoruke = z?.Datum };
        }

        object PorukaDto(Poruka p, bool odgovor)
        {
            return new
            {
                p.Id, KomunikacijskiKanalId = p.KanalId, Korisnik = KorisnikPoruke(p.Korisnik), SlikaId = Kor(p.Korisnik)?.SlikaId, p.Sadrzaj, Vrijeme = p.Datum,
                Dan = p.Datum.Date, Odgovor = odgovor
            };
        }

        Kanal KanalSa(string drugi)
        {
            return P.Kanali.FirstOrDefault(x => x.Korisnici.Count == 2 && x.Korisnici.Contains(K.KorisnickoIme) && x.Korisnici.Contains(drugi));
        }

        public object Kanali()
        {
            return new
            {
                Items = P.Kanali.Where(k => k.Korisnici.Contains(K.KorisnickoIme))
                    .OrderByDescending(k => P.Poruke.Where(p => p.KanalId == k.Id).Select(p => (DateTime?)p.Datum).Max()).Select(KanalDto).ToList()
            };
        }

        public object KreirajKanal()
        {
            var drugi = Kor(S("korisnik")) ?? throw new Greska(404, "Korisnik ne postoji");
            if (drugi == K)
            {
                throw new Greska(400, "Ne možete pisati sebi");
            }
            var k = KanalSa(drugi.KorisnickoIme);
            if (k == null)
            {
                k = new Kanal { Id = P.NoviId(), Korisnici = { K.KorisnickoIme, drugi.KorisnickoIme } };
                P.Kanali.Add(k);
            }
            return KanalDto(k);
        }

        public object PretragaKorisnika()
        {
            var f = (Q("filter") ?? "").Trim();
            return new
            {
                Items = P.Korisnici.Where(k => k != K && k.Uloge.Any(u => u == "Ucenik" || u == "Roditelj" || u == "Nastavnik")
                        && (k.PunoIme.Contains(f, StringComparison.OrdinalIgnoreCase) || k.KorisnickoIme.Contains(f, StringComparison.OrdinalIgnoreCase)))
                    .OrderBy(k => k.PunoIme)
                    .Select(k => KanalSa(k.KorisnickoIme) is Kanal kanal ? KanalDto(kanal)
                        : new { Id = 0, Korisnici = new List<object> { KorisnikPoruke(k.KorisnickoIme) }, SadrzajZadnjePoruke = (string)null, VrijemeZadnjePoruke = (DateTime?)null })
                    .ToList()
            };
        }

        Kanal KanalKorisnika(int id)
        {
            var k = P.Kanali.FirstOrDefault(x => x.Id == id) ?? throw new Greska(404, "Kanal ne postoji");
            return k.Korisnici.Contains(K.KorisnickoIme) ? k : throw new Greska(403, "Niste član ovog kanala");
        }

        public object PorukeKanala()
        {
            var k = KanalKorisnika(QI("komunikacijskiKanalId") ?? 0);
            var sve = P.Poruke.Where(p => p.KanalId == k.Id).OrderBy(p => p.Datum).ThenBy(p => p.Id).ToList();
            int n = Math.Max(1, QI("count") ?? 20), str = Math.Max(1, QI("page") ?? 1), kraj = Math.Max(0, sve.Count - (str - 1) * n), poc = Math.Max(0, kraj - n);
            return new { Items = sve.GetRange(poc, kraj - poc).Select(p => PorukaDto(p, p.Korisnik != K.KorisnickoIme)).ToList(), Total = sve.Count };
        }

        public object PosaljiPoruku()
        {
            var k = KanalKorisnika(I("KomunikacijskiKanalId"));
            if (string.IsNullOrEmpty(S("Sadrzaj")))
            {
                throw new Greska(400, "Poruka je prazna");
            }
            var p = new Poruka { Id = P.NoviId(), KanalId = k.Id, Korisnik = K.KorisnickoIme, Sadrzaj = S("Sadrzaj"), Datum = DateTime.Now };
            P.Poruke.Add(p);
            foreach (var drugi in k.Korisnici.Where(x => x != K.KorisnickoIme))
            {
                Obavijesti(drugi, "Dobili ste novu poruku");
                Slanje.Add((drugi, "receiveChatMessage", PorukaDto(p, true)));
            }
            return PorukaDto(p, false);
        }

        // The teacher's lessons, teaching units and grade book.
        object MetodskaDto(MetodskaJedinica m)
        {
            return new { m.Id, NastavnaCjelinaId = m.CjelinaId, NastavnaCjelina = Cjelina(m.CjelinaId)?.Naziv, m.Naziv, m.CasGodine, RucnaIzmjena = m.Rucna };
        }

        public object JedanCas()
        {
            var r = RazNastavnika(QI("razredId") ?? 0);
            var lista = P.Casovi.Where(c => c.RazredId == r.Id && c.PredmetId == (QI("predmetId") ?? 0)).OrderBy(c => c.Datum).ToList();
            var d = DatumQ("datumRequesta") ?? DateTime.Today;
            var cas = QI("casId") > 0 ? lista.FirstOrDefault(c => c.Id == QI("casId"))
                : lista.FirstOrDefault(c => c.Datum.Date == d) ?? lista.LastOrDefault(c => c.Datum.Date < d) ?? lista.FirstOrDefault();
            if (cas == null)
            {
                throw new Greska(404, "Nema časova");
            }
            int i = lista.IndexOf(cas);
            var jedinice = P.MetodskeJedinice.Where(m => Cjelina(m.CjelinaId)?.PredmetId == cas.PredmetId).OrderBy(m => m.CjelinaId).ThenBy(m => m.Id).Select(MetodskaDto).ToList();
            var mj = new { FilterLista = jedinice, PreporucenaMetodskaJedinica = jedinice.Count == 0 ? null : jedinice[(CasGodine(cas) - 1) % jedinice.Count] };
            var dto = CasDto(cas);
            dto["MetodskeJedinice"] = mj;
            dto["Smjerovi"] = r.Smjerovi.Select(s => new { s.Id, SmjerId = s.Id, Smjer = s.Naziv, CasId = cas.Id, MetodskeJediniceLista = mj }).ToList();
            dto["PrethodniCasId"] = i > 0 ? lista[i - 1].Id : null;
            dto["SljedeciCasId"] = i < lista.Count - 1 ? lista[i + 1].Id : null;
            dto["RedniBrojNastavnogDana"] = P.Casovi.Where(c => c.RazredId == r.Id && c.Datum.Date <= cas.Datum.Date).Select(c => c.Datum.Date).Distinct().Count();
            return dto;
        }

        public object NastavneCjeline()
        {
            RazNastavnika(RI("r"));
            return new { FilterLista = P.NastavneCjeline.Where(n => n.PredmetId == RI("p")).Select(n => new { n.Id, n.Naziv }).ToList() };
        }

        public object DodajMetodskuJedinicu()
        {
            var cj = Cjelina(I("NastavnaCjelinaId")) ?? throw new Greska(400, "Odaberite nastavnu cjelinu");
            if (!P.Razredi.Any(r => r.Predmeti.Any(p => p.PredmetId == cj.PredmetId && p.Nastavnik == K.KorisnickoIme)))
            {
                throw new Greska(403, "Ne predajete taj predmet");
            }
            if (string.IsNullOrWhiteSpace(S("Naziv")))
            {
                throw new Greska(400, "Unesite naziv metodske jedinice");
            }
            var m = new MetodskaJedinica { Id = P.NoviId(), CjelinaId = cj.Id, Naziv = S("Naziv").Trim(), CasGodine = I("CasGodine"), Rucna = true };
            P.MetodskeJedinice.Add(m);
            return MetodskaDto(m);
        }

        public object RealizujCas()
        {
            var c = CasPo(I("CasId")) ?? throw new Greska(404, "Čas ne postoji");
            RazNastavnika(c.RazredId);
            if (c.Realizovano)
            {
                throw new Greska(400, "Čas je već održan");
            }
            var ids = Ids(Pr(T("MetodskeJediniceGrupa"), "MetodskeJediniceId")).Concat(Niz(T("SmjerMetodskeJedinice")).SelectMany(s => Ids(Pr(s, "MetodskeJediniceId"))))
                .Distinct().Where(id => P.MetodskeJedinice.Any(m => m.Id == id)).ToList();
            if (ids.Count == 0)
            {
                throw new Greska(400, "Odaberite bar jednu metodsku jedinicu");
            }
            c.Realizovano = true;
            c.MetodskeJedinice = ids;
            c.GrupaId = T("GrupaId") == null ? null : I("GrupaId");
            c.SmjerMetodskeJedinice = Niz(T("SmjerMetodskeJedinice")).ToDictionary(s => Br(Pr(s, "SmjerId")), s => Ids(Pr(s, "MetodskeJediniceId")));
            return true;
        }

        public object OcjeneRazreda()
        {
            var r = RazNastavnika(QI("razredId") ?? 0);
            int pid = QI("predmetId") ?? 0;
            var razrednik = (Kor(r.Razrednik)?.PunoIme ?? "").Split(' ', 2);
            var moduli = P.Moduli.Where(m => m.PredmetId == pid)
                .Select(m => new { m.Id, NazivModula = m.Naziv, EuvetModulId = 0, PredmetSemestraId = pid, PredmetId = pid, NazivPredmeta = Predmet(pid) }).ToList();
            return new
            {
                OdjeljenjeNaziv = r.Naziv, PredmetSemestraId = pid, ImeRazrednik = razrednik[0], PrezimeRazrednik = razrednik.ElementAtOrDefault(1),
                ModuliPredmetSemestra = moduli, Euvet = moduli.Count > 0, PolugodisteId = P.AktivnoPolugodiste, PolugodisteAktivno = true, RetroaktivanUnosOcjena = false,
                Items = UceniciRazreda(r.Id).Select((u, i) =>
                {
                    var oc = P.Ocjene.Where(o => o.UcenikId == u.Id && o.PredmetId == pid).ToList();
                    return new
                    {
                        u.Id, RedniBroj = i + 1, u.Prezime, u.Ime, UcenikOdjeljenjeNaziv = r.Naziv, KorisnickoIme = P.Korisnici.FirstOrDefault(k => k.UcenikId == u.Id)?.KorisnickoIme,
                        u.SlikaId, AritmetickaSredina = Prosjek(oc.Where(o => !o.Zakljucna)), ZakljucnaOcjena = (object)null,
                        Polugodista = new
                        {
                            Items = new[] { 1, 2 }.Select(pg =>
                            {
                                var z = oc.FirstOrDefault(o => o.Zakljucna && o.Polugodiste == pg);
                                var obicne = oc.Where(o => !o.Zakljucna && o.Polugodiste == pg).OrderBy(o => o.Datum).ToList();
                                return new
                                {
                                    Id = pg, Naziv = Polugodiste(pg), Aktivan = pg == P.AktivnoPolugodiste, PostojiZakljucenaOcjena = z != null, PostojiOcjenaSaPopravnog = false,
                                    PostojiOcjena = obicne.Count > 0, ZakljucnaOcjena = ZakljucnaDto(z), OcjenaSaPopravnog = (int?)null,
                                    Ocjene = new { Items = obicne.Select(OcjenaDto).ToList() }
                                };
                            }).ToList()
                        }
                    };
                }).ToList()
            };
        }

        public object UnesiOcjenu()
        {
            var u = Uc(I("UcenikId"));
            int pid = I("PredmetId"), v = I("Ocjena");
            if (!Raz(u.RazredId).Predmeti.Any(p => p.PredmetId == pid && p.Nastavnik == K.KorisnickoIme))
            {
                throw new Greska(403, "Ne predajete taj predmet ovom učeniku");
            }
            bool opisna = Bo("DaLiOpisnaOcjena");
            if (opisna ? string.IsNullOrWhiteSpace(S("OpisnaOcjena")) : v < 1 || v > 5)
            {
                throw new Greska(400, opisna ? "Unesite opisnu ocjenu" : "Ocjena mora biti od 1 do 5");
            }
            var o = new Ocjena
            {
                Id = P.NoviId(), UcenikId = u.Id, PredmetId = pid, Polugodiste = I("SemestarId") == 1 || I("SemestarId") == 2 ? I("SemestarId") : P.AktivnoPolugodiste,
                Vrijednost = opisna ? 0 : v, Opisna = opisna ? S("OpisnaOcjena") : null, VrstaId = I("VrstaOcjeneUDnevnikuId"), Komentar = S("Komentar"),
                ModulId = I("PredmetSemestraModulId") > 0 ? I("PredmetSemestraModulId") : null, Nastavnik = K.KorisnickoIme, Datum = DatumB("Datum") ?? DateTime.Today
            };
            P.Ocjene.Add(o);
            ObavijestiUcenika(u, "Nova ocjena iz predmeta " + Predmet(pid) + ": " + (o.Opisna ?? v.ToString()) + " (" + u.ImeIPrezime + ")");
            return OcjenaDto(o);
        }

        public object Sifarnik()
        {
            var lista = (Q("sifarnik") ?? "").ToLowerInvariant() switch
            {
                "vrstaocjeneudnevniku" => P.VrsteOcjena,
                "razlogizostanka" => P.RazloziIzostanka,
                _ => throw new Greska(404, "Nepoznat šifarnik")
            };
            return lista.Select((s, i) => new { s.Id, Sifra = s.Id.ToString(), s.Naziv, Aktivan = true, Poredak = (int?)(i + 1), Default = i == 0 }).ToList();
        }

        // Attendance and absences.
        object PrisustvoDto(Ucenik u, Cas c, Izostanak iz)
        {
            return new
            {
                UcenikId = u.Id, UcenikSlikaId = u.SlikaId ?? 0, CasId = c.Id, CasGodine = (int?)CasGodine(c), VrijemeOd = c.Od, OnemogucenaIzmjena = iz != null && iz.Status != 0,
                StatusPrisustva = (int?)(iz != null ? 2 : c.UnesenoPrisustvo ? 1 : 0), RazlogIzostankaId = iz?.RazlogId,
                RazlogIzostanka = P.RazloziIzostanka.FirstOrDefault(x => x.Id == iz?.RazlogId)?.Naziv, Komentar = iz?.Komentar, Predmet = Predmet(c.PredmetId),
                DatumIzostanka = c.Datum.Date, KomentarObrade = iz?.KomentarObrade, StatusIzostanka = iz?.Status ?? 0, IzostanakId = iz?.Id
            };
        }

        string VladanjeNaziv(int ucenikId)
        {
            return VrstaVl(P.Vladanja.FirstOrDefault(v => v.UcenikId == ucenikId)?.VrstaId)?.Naziv ?? "";
        }

        public object Evidencija()
        {
            var r = RazNastavnika(RI("r"));
            var d = DatumQ("datum") ?? DateTime.Today;
            var casovi = P.Casovi.Where(c => c.RazredId == r.Id && c.PredmetId == RI("p") && c.Datum.Date == d).OrderBy(c => c.Datum).ToList();
            return new
            {
                RazredOdjeljenje = r.Naziv,
                Casovi = casovi.Select(CasDto).ToList(),
                Items = UceniciRazreda(r.Id).Select(u => new
                {
                    UcenikId = u.Id, u.EID, u.Ime, u.Prezime, u.PolId, Vladanje = VladanjeNaziv(u.Id), u.SlikaId,
                    Casovi = casovi.Select(c => PrisustvoDto(u, c, P.Izostanci.FirstOrDefault(i => i.UcenikId == u.Id && i.CasId == c.Id))).ToList()
                }).ToList()
            };
        }

        public object IzostanciGrupno()
        {
            var r = RazNastavnika(I("RazredId"));
            var ucenici = Niz(T("UcenikIzostanci"));
            var odsutni = ucenici.SelectMany(x => Niz(Pr(x, "Izostanci")).Where(i => Br(Pr(i, "StatusPrisustva"), new[] { "Neodredeno", "Prisutan", "Odsutan" }) == 2)
                .Select(i => (Ucenik: Br(Pr(x, "UcenikId")), Cas: Br(Pr(i, "CasId")), Komentar: Pr(i, "Komentar")?.ToString()))).ToList();
            var casovi = Ids(T("Casovi")).Concat(odsutni.Select(o => o.Cas)).Distinct().Select(id => CasPo(id)).ToList();
            if (casovi.Any(c => c == null || c.RazredId != r.Id) || odsutni.Any(o => Ucen(o.Ucenik)?.RazredId != r.Id))
            {
                throw new Greska(400, "Čas ili učenik ne pripada razredu");
            }
            foreach (var c in casovi)
            {
                c.UnesenoPrisustvo = true;
                P.Izostanci.RemoveAll(i => i.CasId == c.Id && i.Status == 0 && !odsutni.Any(o => o.Cas == c.Id && o.Ucenik == i.UcenikId));
                foreach (var o in odsutni.Where(o => o.Cas == c.Id && !P.Izostanci.Any(i => i.CasId == c.Id && i.UcenikId == o.Ucenik)))
                {
                    P.Izostanci.Add(new Izostanak { Id = P.NoviId(), UcenikId = o.Ucenik, CasId = c.Id, PredmetId = c.PredmetId, Datum = c.Datum.Date, Komentar = o.Komentar });
                    ObavijestiUcenika(Ucen(o.Ucenik), "Novi izostanak: " + Predmet(c.PredmetId) + ", " + c.Datum.ToString("dd.MM.yyyy.") + " (" + Ucen(o.Ucenik).ImeIPrezime + ")");
                }
            }
            return true;
        }

        object IzostanciUcenikaDto(Ucenik u, Razred r, IEnumerable<Izostanak> izostanci)
        {
            var sve = P.Izostanci.Where(i => i.UcenikId == u.Id).ToList();
            var v = P.Vladanja.FirstOrDefault(x => x.UcenikId == u.Id);
            return new
            {
                UcenikId = u.Id, u.EID, u.Ime, u.Prezime, RazredOdjeljenje = r.Naziv, u.PolId, UkupnoOpravdanih = sve.Count(i => i.Status == 2),
                UkupnoNeopravdanih = sve.Count(i => i.Status == 1),
                Vladanje = v == null ? null : new { VrstaVladanjaId = v.VrstaId, VrstaVladanja = VrstaVl(v.VrstaId)?.Naziv, DatumUnosa = v.Datum, AktivanOd = (DateTime?)v.Datum, v.Komentar },
                Casovi = izostanci.OrderByDescending(i => i.Datum).Select(i => PrisustvoDto(u, CasPo(i.CasId), i)).ToList()
            };
        }

        public object IzostanciUcenika()
        {
            var r = RazRazrednika(RI("r"));
            var u = Uc(RI("u"));
            return u.RazredId == r.Id ? IzostanciUcenikaDto(u, r, P.Izostanci.Where(i => i.UcenikId == u.Id)) : throw new Greska(404, "Učenik nije u ovom razredu");
        }

        public object IzostanciRazreda()
        {
            var r = RazRazrednika(RI("id"));
            int? status = QI("statusIzostanka");
            DateTime? od = DatumQ("datumOd"), doDatuma = DatumQ("datumDo");
            var ime = Q("imePrezime") ?? Q("filter") ?? "";
            var lista = UceniciRazreda(r.Id).Where(u => u.ImeIPrezime.Contains(ime, StringComparison.OrdinalIgnoreCase))
                .Select(u => (u, iz: P.Izostanci.Where(i => i.UcenikId == u.Id && (status == null || i.Status == status) && (od == null || i.Datum >= od) && (doDatuma == null || i.Datum <= doDatuma)).ToList()))
                .Where(x => x.iz.Count > 0).ToList();
            int n = QI("count") ?? 100, str = Math.Max(1, QI("page") ?? 1);
            return new { r.SkolaId, Items = lista.Skip((str - 1) * n).Take(n).Select(x => IzostanciUcenikaDto(x.u, r, x.iz)).ToList() };
        }

        public object ObradiIzostanak()
        {
            var u = Uc(RI("u"));
            RazRazrednika(u.RazredId);
            var iz = P.Izostanci.FirstOrDefault(i => i.UcenikId == u.Id && i.CasId == RI("c")) ?? throw new Greska(404, "Izostanak ne postoji");
            int status = Br(T("StatusIzostanka"), Statusi);
            if (status < 1 || status > 2)
            {
                throw new Greska(400, "Izostanak mora biti opravdan ili neopravdan");
            }
            foreach (var i in Bo("ObradiSveIzostankeDana") ? P.Izostanci.Where(x => x.UcenikId == u.Id && x.Datum.Date == iz.Datum.Date).ToList() : new List<Izostanak> { iz })
            {
                i.Status = status;
                i.RazlogId = I("RazlogIzostankaId") > 0 ? I("RazlogIzostankaId") : null;
                i.KomentarObrade = S("KomentarObrade");
            }
            return true;
        }

        // The class teacher's pupils, conduct, parent meetings and notes.
        public object UpisaniUcenici()
        {
            var r = RazRazrednika(RI("id"));
            return new
            {
                Items = UceniciRazreda(r.Id).Select((u, i) =>
                {
                    var v = P.Vladanja.FirstOrDefault(x => x.UcenikId == u.Id);
                    return new
                    {
                        Pozicija = i, u.Id, u.ImeIPrezime, PolId = (int?)u.PolId, Pol = u.PolId == 2 ? "Ž" : "M", RazredOdjeljenje = r.Naziv, VladanjeId = v?.VrstaId,
                        VrstaVladanjaId = v?.VrstaId, Vladanje = VladanjeNaziv(u.Id), v?.Komentar, AktivanOd = v?.Datum,
                        Uspjeh = Prosjek(P.Ocjene.Where(o => o.UcenikId == u.Id && o.Zakljucna)) ?? 0, PostojePopravni = false, RedarJe = false, u.SlikaId
                    };
                }).ToList()
            };
        }

        public object VrsteVladanja()
        {
            var r = RazRazrednika(RI("id"));
            return new { Items = P.VrsteVladanja.Select(v => new { v.Id, MaxOcjena = 5, v.Naziv, NazivOcjena = v.Naziv, v.Ocjena, Onemogucena = false, r.SkolaId }).ToList() };
        }

        public object UnesiVladanje()
        {
            var r = RazRazrednika(I("RazredId"));
            var u = Uc(I("UcenikId"));
            var vrsta = VrstaVl(I("VrstaVladanjaId")) ?? throw new Greska(400, "Odaberite vladanje");
            if (u.RazredId != r.Id)
            {
                throw new Greska(400, "Učenik nije u ovom razredu");
            }
            P.Vladanja.RemoveAll(v => v.UcenikId == u.Id);
            P.Vladanja.Add(new Vladanje { UcenikId = u.Id, VrstaId = vrsta.Id, Komentar = S("Komentar"), Datum = DatumB("Datum") ?? DateTime.Today });
            return true;
        }

        object SastanakDto(Sastanak s)
        {
            return new
            {
                s.Id, s.Priprema, s.Zapisnik, DatumVrijemeOdrzavanja = s.Datum, StatusRoditeljskog = s.Status, DogadjajId = s.Id, s.RazredId, SkolaId = (int?)Raz(s.RazredId).SkolaId,
                VrijemeOd = s.Od, VrijemeDo = s.Do, s.Mjesto, s.Naziv
            };
        }

        public object Sastanci()
        {
            var r = RazRazrednika(RI("id"));
            return new { Items = P.Sastanci.Where(s => s.RazredId == r.Id).OrderByDescending(s => s.Datum).Select(SastanakDto).ToList() };
        }

        public object Sastanak()
        {
            var s = P.Sastanci.FirstOrDefault(x => x.Id == RI("id")) ?? throw new Greska(404, "Sastanak ne postoji");
            RazRazrednika(s.RazredId);
            var od = (s.Od ?? "").Split(':');
            var doV = (s.Do ?? "").Split(':');
            return new
            {
                s.Id, s.Priprema, s.Zapisnik, DatumVrijemeOdrzavanja = s.Datum, StatusRoditeljskog = s.Status, DogadjajId = s.Id, s.RazredId, VrijemeOd = s.Od, VrijemeDo = s.Do,
                s.Mjesto, s.Naziv, SatOd = od[0], MinutaOd = od.ElementAtOrDefault(1), SatDo = doV[0], MinutaDo = doV.ElementAtOrDefault(1),
                OdabraniUcenici = s.Ucenici.Select(Ucen).Where(u => u != null).Select(u => new { u.Id, ImeIPrezime = u.ImeIPrezime, u.SlikaId }).ToList()
            };
        }

        public object SpasiSastanak(int? id)
        {
            var s = id == null ? new Sastanak { Id = P.NoviId(), RazredId = RazRazrednika(I("RazredId")).Id }
                : P.Sastanci.FirstOrDefault(x => x.Id == id) ?? throw new Greska(404, "Sastanak ne postoji");
            RazRazrednika(s.RazredId);
            s.Naziv = S("Naziv");
            s.Mjesto = S("Mjesto");
            s.Priprema = S("Priprema");
            s.Zapisnik = S("Zapisnik");
            s.Od = S("VrijemeOd");
            s.Do = S("VrijemeDo");
            s.Status = I("StatusRoditeljskog");
            s.Datum = DatumB("DatumVrijemeOdrzavanja") ?? DateTime.Today;
            if (T("OdabraniUcenici") != null)
            {
                s.Ucenici = Niz(T("OdabraniUcenici")).Select(x => Br(Pr(x, "Id"))).Where(u => Ucen(u)?.RazredId == s.RazredId).ToList();
            }
            if (id == null)
            {
                P.Sastanci.Add(s);
            }
            return true;
        }

        public object UceniciRazredaLista()
        {
            var r = RazNastavnika(RI("id"));
            return new { FilterLista = UceniciRazreda(r.Id).Select(u => new { u.Id, u.ImeIPrezime }).ToList() };
        }

        public object Informacije()
        {
            var r = RazRazrednika(RI("id"));
            return new
            {
                Items = UceniciRazreda(r.Id).Select(u => new
                {
                    u.Id, u.ImeIPrezime, PolId = (int?)u.PolId, RazredOdjeljenje = r.Naziv,
                    InformacijeRoditelja = P.Informacije.Where(i => i.UcenikId == u.Id).OrderByDescending(i => i.Datum)
                        .Select(i => new { i.Id, i.UcenikId, i.Zapisnik, PolugodisteId = P.AktivnoPolugodiste, i.Datum }).ToList()
                }).ToList()
            };
        }

        public object SpasiInformaciju(int? id)
        {
            var inf = id == null ? new Informacija { Id = P.NoviId(), UcenikId = I("UcenikId") }
                : P.Informacije.FirstOrDefault(x => x.Id == id) ?? throw new Greska(404, "Informacija ne postoji");
            var u = Ucen(inf.UcenikId) ?? throw new Greska(404, "Učenik ne postoji");
            RazRazrednika(u.RazredId);
            if (string.IsNullOrWhiteSpace(S("Zapisnik")))
            {
                throw new Greska(400, "Unesite zapisnik");
            }
            inf.Zapisnik = S("Zapisnik");
            inf.Datum = DatumB("Datum") ?? DateTime.Today;
            if (id == null)
            {
                P.Informacije.Add(inf);
            }
            return true;
        }
    }
}
