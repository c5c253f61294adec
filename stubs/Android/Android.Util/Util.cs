// Stand-in for the Android platform: display metrics, dimension conversion, the log and SparseArray.
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1
    }

    // A 1080×1920 phone at 480 dpi.
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; } = 3f;
        public int WidthPixels { get; } = 1080;
        public int HeightPixels { get; } = 1920;
    }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            return unit == ComplexUnitType.Dip ? value * metrics.Density : value;
        }
    }

    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            Android.Host.Device.WriteLog("D/" + tag + ": " + msg);
            // Always returns 0, where Android's Log.d returns the number of bytes written.
            return 0;
        }
    }

    public class SparseArray : Java.Lang.Object
    {
        private readonly SortedDictionary<int, Java.Lang.Object> values = new SortedDictionary<int, Java.Lang.Object>();

        public void Put(int key, Java.Lang.Object value)
        {
            values[key] = value;
        }

        public int Size()
        {
            return values.Count;
        }

        public Java.Lang.Object ValueAt(int index)
        {
            return values.Values.ElementAt(index);
        }
    }
}
