// Stand-in for the Android platform: Android.Views.MenuInflater.
namespace Android.Views
{
    public partial class MenuInflater : Java.Lang.Object
    {
    }
}
