// Stand-in for the Android platform: Android.OS (Bundle, Build, IBinder).
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            PutAll(other);
        }

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        // As on Android, a value of another type under the key reads as null.
        public string GetString(string key)
        {
            return Values.TryGetValue(key, out object value) ? value as string : null;
        }

        public void PutAll(Bundle other)
        {
            foreach (var pair in other.Values)
            {
                Values[pair.Key] = pair.Value;
            }
        }
    }

    public enum BuildVersionCodes
    {
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Pie in this stub, where a device reports its own Android version.
            /// </summary>
            public static BuildVersionCodes SdkInt
            {
                get { return BuildVersionCodes.P; }
            }
        }
    }

    public interface IBinder
    {
    }
}
