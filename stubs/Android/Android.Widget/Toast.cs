// Stand-in for the Android platform: a toast is recorded on the device when shown; as on Android it needs a looper thread (the UI thread).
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
            if (Android.Host.Device.Running && !Android.Host.Device.IsUiThread)
            {
                throw new Java.Lang.RuntimeException("Can't toast on a thread that has not called Looper.prepare()");
            }
            return new Toast { Text = text };
        }

        public static Toast MakeText(Android.Content.Context context, int resId, ToastLength duration)
        {
            return MakeText(context, context.Resources.GetString(resId), duration);
        }

        public void Show()
        {
            Android.Host.Device.ShowToast(Text);
        }
    }
}
