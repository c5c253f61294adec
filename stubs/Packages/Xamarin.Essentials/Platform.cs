// Stand-in for Xamarin.Essentials: Platform.Init, which has nothing to set up off a phone.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle)
        {
        }
    }
}
