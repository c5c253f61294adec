// Stand-in for the Android platform: the app's resources and the device's configuration (locale, display).
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Content.Res
{
    public sealed class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();

        public Configuration Configuration { get; private set; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public string GetString(int id)
        {
            return AppResources.String(id);
        }

        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            Configuration = config;
        }

        // A PNG or JPEG becomes a BitmapDrawable; an XML drawable (a shape, a selector) one that only knows its resource.
        internal Drawable GetDrawable(int id)
        {
            byte[] bytes = AppResources.Bytes(id, out string extension);
            if (extension == ".xml")
            {
                return new XmlDrawable(id);
            }
            return new BitmapDrawable(BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length) ?? throw new Java.Lang.RuntimeException("Resources$NotFoundException: cannot decode " + AppResources.NameOf(id)));
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }
}
