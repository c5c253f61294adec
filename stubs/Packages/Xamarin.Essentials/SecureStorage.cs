// Stand-in for Xamarin.Essentials: SecureStorage, kept in a file in the app's data folder, so what
// is stored survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object zakljucano = new object();

        // The app's data folder: SpecialFolder.Personal on a phone; off a phone .NET maps Personal to
        // ~/Documents (or "" when it is missing), so the home folder stands in for it.
        static string Datoteka => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (zakljucano)
            {
                Procitaj().TryGetValue(key, out var vrijednost);
                return Task.FromResult(vrijednost);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            lock (zakljucano)
            {
                var sve = Procitaj();
                sve[key] = value;
                File.WriteAllText(Datoteka, JsonSerializer.Serialize(sve));
            }
            return Task.CompletedTask;
        }

        public static void RemoveAll()
        {
            lock (zakljucano)
            {
                File.Delete(Datoteka);
            }
        }

        static Dictionary<string, string> Procitaj()
        {
            return File.Exists(Datoteka) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Datoteka)) : new Dictionary<string, string>();
        }
    }
}
