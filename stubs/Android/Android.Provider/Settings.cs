// Stand-in for the Android platform: Android.Provider (imported by the app, nothing of it called).
namespace Android.Provider
{
    public sealed class Settings : Java.Lang.Object
    {
    }
}
