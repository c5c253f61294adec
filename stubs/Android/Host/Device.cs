// Stand-in for the Android device: the state a phone keeps outside the app.
using System.Collections.Generic;

namespace Android.Host
{
    public static class Device
    {
        private static readonly List<string> toasts = new List<string>();

        /// <summary>The network switch that ConnectivityManager reads; a user toggles it with `offline` / `online`.</summary>
        public static bool Online { get; set; } = true;

        /// <summary>Every toast shown so far, oldest first.</summary>
        public static IReadOnlyList<string> Toasts
        {
            get { lock (toasts) { return toasts.ToArray(); } }
        }

        public static void ShowToast(string text)
        {
            lock (toasts)
            {
                toasts.Add(text);
            }
        }
    }
}
