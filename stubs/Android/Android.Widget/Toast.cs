// Stand-in for the Android platform: a toast is recorded on the device when shown.
namespace Android.Widget
{
    public enum ToastLength
    {
        Short,
        Long
    }

    public class Toast : Java.Lang.Object
    {
        public string Text { get; private set; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration)
        {
            return new Toast { Text = text };
        }

        public void Show()
        {
            Android.Host.Device.ShowToast(Text);
        }
    }
}
