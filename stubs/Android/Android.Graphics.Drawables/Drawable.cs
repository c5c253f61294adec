// Stand-in for the Android platform: Android.Graphics.Drawables.Drawable.
namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
    }
}
