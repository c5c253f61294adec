// The host's part: points the cantons at the server, starts the app on the Android stand-in and passes it a user's input, one command a line.
using System;
using System.Globalization;
using System.IO;
using Android.Host;
using SISMobileAndroid.Auth;

namespace Primjer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // IndexOf gives -1 when the flag is absent, and the second test rejects --api as the
            // last argument, since the URL is the word after it.
            int api = Array.IndexOf(args, "--api");
            if (api < 0 || api + 1 >= args.Length)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- --api http://127.0.0.1:5080/api [--offline]");
                // Exit codes: 2 for bad usage, 1 when the app crashed, 0 otherwise.
                return 2;
            }
            foreach (var kanton in Configuration.Kantoni)
            {
                // Every canton gets the same URL.
                kanton.Url = args[api + 1];
            }
            // The app's data folder is $HOME.
            Configuration.LocalDbPath = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "sis_database.db3");
            // The network is the phone's: --offline starts the app with it off.
            Device.Online = Array.IndexOf(args, "--offline") < 0;
            // Start runs only after the URLs, the database path and the network flag are set, so
            // the app sees them from its first screen on.
            Console.WriteLine(Device.Start(typeof(Configuration).Assembly));
            string line;
            // Crash is tested before each read, so a crash during the last command stops the loop;
            // end of input or "quit" also ends it.
            while (Device.Crash == null && (line = Console.ReadLine()) != null)
            {
                // At most four words: the fourth keeps the rest of the line with its spaces, so
                // "push a b hi there" gives push, a, b and "hi there".
                string[] r = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
                if (r.Length == 0)
                {
                    continue;
                }
                if (r[0] == "quit")
                {
                    break;
                }
                try
                {
                    // Izvrsi also gets the whole trimmed line, from which free text is cut again
                    // with its inner spaces kept.
                    Console.WriteLine(Izvrsi(r, line.Trim()));
                }
                catch (Exception e) when (e is ArgumentException || e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException)
                {
                    // A missing word (IndexOutOfRangeException from r[i]), a bad number or a bad
                    // date or time lands here and prints as "? message"; any other exception
                    // leaves Main.
                    Console.WriteLine("? " + e.Message);
                }
            }
            if (Device.Crash != null)
            {
                Console.WriteLine("The app crashed: " + Device.Crash);
                return 1;
            }
            return 0;
        }

        private static string Izvrsi(string[] r, string line)
        {
            // Parses word i in the invariant culture, so a missing or non-numeric word throws one
            // of the exceptions Main catches.
            int Broj(int i) => int.Parse(r[i], CultureInfo.InvariantCulture);
            // Returns everything after the first rijeci words: for "type name hello there" and
            // rijeci 2, the line splits into at most three pieces and the third is "hello there".
            string Ostatak(int rijeci) => line.Split(' ', rijeci + 1, StringSplitOptions.RemoveEmptyEntries)[rijeci];
            switch (r[0])
            {
                case "screen": return Device.Screen();
                // With a number, that number is passed as a second argument; without it, the
                // one-argument overload is called.
                case "tap": return r.Length > 2 ? Device.Tap(r[1], Broj(2)) : Device.Tap(r[1]);
                case "longtap": return Device.LongTap(r[1], Broj(2));
                case "type": return Device.Type(r[1], Ostatak(2));
                case "pick": return Device.Pick(r[1], Broj(2));
                case "menu": return r.Length > 2 ? Device.Menu(r[1], Broj(2)) : Device.Menu(r[1]);
                case "button": return Device.Button(r[1]);
                case "date":
                    // The date must be written exactly as yyyy-MM-dd, and Device.Date gets the
                    // month 1-based, as DateTime gives it.
                    var datum = DateTime.ParseExact(r[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return Device.Date(datum.Year, datum.Month, datum.Day);
                case "time":
                    // Two-digit hours and minutes: "09:30" calls Device.Time(9, 30).
                    var vrijeme = TimeSpan.ParseExact(r[1], "hh\\:mm", CultureInfo.InvariantCulture);
                    return Device.Time(vrijeme.Hours, vrijeme.Minutes);
                case "check": return Device.Check(Broj(1));
                case "back": return Device.Back();
                case "refresh": return Device.Refresh(r[1]);
                case "scroll": return Device.Scroll(r[1], Broj(2));
                // Sets the same flag that --offline set before the start, so the network can be
                // switched off and on while the app runs.
                case "offline": Device.Online = false; return "offline";
                case "online": Device.Online = true; return "online";
                case "push": return Device.Push(r[1], r[2], Ostatak(3));
                case "scan": return Device.Scan(Ostatak(1));
                case "notification": return Device.TapNotification(Broj(1));
                default: return "? unknown command " + r[0];
            }
        }
    }
}
