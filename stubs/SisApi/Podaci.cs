// Stand-in for the school's API server: the in-memory data, read from a JSON seed (dates as day offsets from today, e.g. -3 or "+2 08:00").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace SisApi
{
    public class Sifra
    {
        public int Id;
        public string Naziv;
        public string Boja;
    }

    public class Korisnik
    {
        public int Id;
        public string KorisnickoIme, Lozinka, PunoIme, Email;
        public List<string> Uloge = new List<string>();
        public int Jezik;
        public int? SlikaId, UcenikId;
        public List<int> Djeca = new List<int>();
        public DateTime DatumKreiranja;
    }

    public class Ucenik
    {
        public int Id, RazredId, PolId = 1;
        public string Ime, Prezime, EID, SisKod;
        public int? SlikaId;
        public string ImeIPrezime => Ime + " " + Prezime;
    }

    public class PredmetRazreda
    {
        public int PredmetId;
        public string Nastavnik;
    }

    public class Termin
    {
        public int PredmetId, Redni;
        public string Od, Do;
    }

    public class Razred
    {
        public int Id, SkolaId;
        public string Naziv, Razrednik;
        public List<PredmetRazreda> Predmeti = new List<PredmetRazreda>();
        public List<Sifra> Smjerovi = new List<Sifra>();
        public List<Termin> Raspored = new List<Termin>();
    }

    public class Cas
    {
        public int Id, RazredId, PredmetId, Redni;
        public string Nastavnik, Od, Do;
        public DateTime Datum;
        public bool Realizovano, UnesenoPrisustvo;
        public List<int> MetodskeJedinice = new List<int>();
        // A lesson held without tracks keeps its group; one held with tracks, each track's units by track id.
        public int? GrupaId;
        public Dictionary<int, List<int>> SmjerMetodskeJedinice = new Dictionary<int, List<int>>();
    }

    public class Ocjena
    {
        public int Id, UcenikId, PredmetId, Polugodiste, Vrijednost, VrstaId;
        public string Opisna, Komentar, Nastavnik;
        public int? ModulId;
        public bool Zakljucna;
        public DateTime Datum;
    }

    public class Izostanak
    {
        public int Id, UcenikId, CasId, PredmetId, Status;
        public int? RazlogId;
        public string Komentar, KomentarObrade;
        public DateTime Datum;
    }

    public class Vladanje
    {
        public int UcenikId, VrstaId;
        public string Komentar;
        public DateTime Datum;
    }

    public class Obavjestenje
    {
        public int Id;
        public int? SkolaId;
        public string Naziv, Sadrzaj, Autor;
        public List<string> Uloge = new List<string>();
        public DateTime Datum;
    }

    public class Dogadjaj
    {
        public int Id, SkolaId, VrstaId;
        public int? RazredId;
        public string Naziv, Od, Do = "", Mjesto, Kreirao;
        public bool CijeliDan;
        public DateTime Datum;
    }

    public class NeradniDan
    {
        public int SkolaId;
        public string Naziv;
        public DateTime Datum;
    }

    public class Notifikacija
    {
        public int Id;
        public string Korisnik, Poruka;
        public bool Otvorena;
        public DateTime Datum;
    }

    public class Kanal
    {
        public int Id;
        public List<string> Korisnici = new List<string>();
    }

    public class Poruka
    {
        public int Id, KanalId;
        public string Korisnik, Sadrzaj;
        public DateTime Datum;
    }

    public class FaqGrupa
    {
        public int Id;
        public string Naziv;
        public List<FaqPitanje> Pitanja = new List<FaqPitanje>();
    }

    public class FaqPitanje
    {
        public string Pitanje, Odgovor;
    }

    public class NastavnaCjelina
    {
        public int Id, PredmetId;
        public string Naziv;
    }

    public class MetodskaJedinica
    {
        public int Id, CjelinaId, CasGodine;
        public string Naziv;
        public bool Rucna;
    }

    public class Modul
    {
        public int Id, PredmetId;
        public string Naziv;
    }

    public class VrstaVladanja
    {
        public int Id, Ocjena;
        public string Naziv;
    }

    public class Sastanak
    {
        public int Id, RazredId, Status;
        public string Naziv, Od, Do, Mjesto, Priprema, Zapisnik;
        public List<int> Ucenici = new List<int>();
        public DateTime Datum;
    }

    public class Informacija
    {
        public int Id, UcenikId;
        public string Zapisnik;
        public DateTime Datum;
    }

    public class Podaci
    {
        public int AktivnoPolugodiste = 2, RasporedOd = -28, RasporedDo = 35;
        public List<Sifra> Uloge = new List<Sifra>(), Skole = new List<Sifra>(), Predmeti = new List<Sifra>(), VrsteOcjena = new List<Sifra>(),
            RazloziIzostanka = new List<Sifra>(), VrsteDogadjaja = new List<Sifra>();
        public List<VrstaVladanja> VrsteVladanja = new List<VrstaVladanja>();
        public List<Korisnik> Korisnici = new List<Korisnik>();
        public List<Ucenik> Ucenici = new List<Ucenik>();
        public List<Razred> Razredi = new List<Razred>();
        public List<Cas> Casovi = new List<Cas>();
        public List<Ocjena> Ocjene = new List<Ocjena>();
        public List<Izostanak> Izostanci = new List<Izostanak>();
        public List<Vladanje> Vladanja = new List<Vladanje>();
        public List<Obavjestenje> Obavjestenja = new List<Obavjestenje>();
        public List<Dogadjaj> Dogadjaji = new List<Dogadjaj>();
        public List<NeradniDan> NeradniDani = new List<NeradniDan>();
        public List<Notifikacija> Notifikacije = new List<Notifikacija>();
        public List<Kanal> Kanali = new List<Kanal>();
        public List<Poruka> Poruke = new List<Poruka>();
        public List<FaqGrupa> Faq = new List<FaqGrupa>();
        public List<NastavnaCjelina> NastavneCjeline = new List<NastavnaCjelina>();
        public List<MetodskaJedinica> MetodskeJedinice = new List<MetodskaJedinica>();
        public List<Modul> Moduli = new List<Modul>();
        public List<Sastanak> Sastanci = new List<Sastanak>();
        public List<Informacija> Informacije = new List<Informacija>();
        public Dictionary<int, string> Slike = new Dictionary<int, string>();
        int brojac = 100000;

        public int NoviId()
        {
            return ++brojac;
        }

        // Reads a seed; lessons come from each class's daily timetable, every day from RasporedOd to RasporedDo except non-working days; days before today are held.
        public static Podaci Ucitaj(string json)
        {
            var p = JsonConvert.DeserializeObject<Podaci>(json, new DanConverter());
            int id = 0;
            for (int d = p.RasporedOd; d <= p.RasporedDo; d++)
            {
                var dan = DateTime.Today.AddDays(d);
                foreach (var r in p.Razredi.Where(r => !p.NeradniDani.Any(n => n.SkolaId == r.SkolaId && n.Datum.Date == dan)))
                {
                    foreach (var t in r.Raspored.OrderBy(t => t.Od))
                    {
                        p.Casovi.Add(new Cas
                        {
                            Id = ++id, RazredId = r.Id, PredmetId = t.PredmetId, Redni = t.Redni, Od = t.Od, Do = t.Do,
                            Nastavnik = r.Predmeti.FirstOrDefault(x => x.PredmetId == t.PredmetId)?.Nastavnik,
                            Datum = dan.Add(TimeSpan.Parse(t.Od, CultureInfo.InvariantCulture)), Realizovano = d < 0, UnesenoPrisustvo = d < 0
                        });
                    }
                }
            }
            foreach (var i in p.Izostanci.ToList())
            {
                var r = p.Ucenici.FirstOrDefault(x => x.Id == i.UcenikId)?.RazredId;
                var c = p.Casovi.FirstOrDefault(x => i.CasId != 0 ? x.Id == i.CasId : x.RazredId == r && x.PredmetId == i.PredmetId && x.Datum.Date == i.Datum.Date);
                if (c == null)
                {
                    p.Izostanci.Remove(i);
                    continue;
                }
                (i.CasId, i.PredmetId, i.Datum, i.Id) = (c.Id, c.PredmetId, c.Datum.Date, i.Id == 0 ? p.NoviId() : i.Id);
            }
            return p;
        }
    }

    // Reads a date as a day offset from today (a number, or "-3 08:30"), or as an ordinary date.
    class DanConverter : JsonConverter<DateTime>
    {
        public override DateTime ReadJson(JsonReader reader, Type objectType, DateTime existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTime d)
            {
                return d;
            }
            if (reader.TokenType == JsonToken.Integer || reader.TokenType == JsonToken.Float)
            {
                return DateTime.Today.AddDays(Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture));
            }
            var s = reader.Value?.ToString() ?? "";
            var m = Regex.Match(s, @"^([+-]?\d+)(?:\s+(\d{1,2}:\d{2}))?$");
            if (m.Success)
            {
                var t = m.Groups[2].Success ? TimeSpan.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : TimeSpan.Zero;
                return DateTime.Today.AddDays(int.Parse(m.Groups[1].Value)).Add(t);
            }
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        public override void WriteJson(JsonWriter writer, DateTime value, JsonSerializer serializer)
        {
            writer.WriteValue(value);
        }
    }
}
