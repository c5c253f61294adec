// Stand-in for Xamarin.Essentials: DeviceDisplay.MainDisplayInfo, read from the device's display
// metrics.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width)
        {
            Width = width;
        }

        public double Width { get; }
    }
}
