// Stand-in for the Android platform: Android.Views.IMenu.
namespace Android.Views
{
    public partial interface IMenu
    {
    }
}
