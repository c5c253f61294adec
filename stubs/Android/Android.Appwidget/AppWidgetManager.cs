// Stand-in for the Android platform: Android.Appwidget (imported by the app, nothing of it called).
namespace Android.Appwidget
{
    public sealed class AppWidgetManager : Java.Lang.Object
    {
    }
}
