// Stand-in for the Android platform: Xamarin's resource id updater (ids here are fixed, so it has nothing to do).
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
