// Stand-in for the Android Support library: Android.Support.V4.Graphics.Drawable (imported by the app, nothing of it called).
namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
    }
}
