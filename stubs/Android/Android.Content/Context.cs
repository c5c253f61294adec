// Stand-in for the Android platform: Android.Content.Context, the app's access to resources and system services.
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.Views;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string LayoutInflaterService = "layout_inflater";

        public Resources Resources
        {
            get { return Resources.Shared; }
        }

        public Context ApplicationContext
        {
            get { return Application.Context; }
        }

        public string PackageName
        {
            get { return Android.Host.AppResources.Manifest.Package; }
        }

        public PackageManager PackageManager
        {
            get { return new PackageManager(); }
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            // Every call makes a new manager here, while Android gives back the same service
            // object each time for a context.
            switch (name)
            {
                case ConnectivityService:
                    return new ConnectivityManager();
                case NotificationService:
                    return new NotificationManager();
                case AlarmService:
                    return new AlarmManager();
                case LayoutInflaterService:
                    return LayoutInflater.From(this);
                default:
                    return null;
            }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetText(int resId)
        {
            return Resources.GetString(resId);
        }

        public Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            return Resources.GetDrawable(id);
        }

        // Starting an activity or a service is a request to the system, so it may come from any thread.
        public virtual void StartActivity(Intent intent)
        {
            Android.Host.Device.Launch(intent);
        }

        public void StartService(Intent service)
        {
            Android.Host.Device.StartService(service);
        }

        public void StopService(Intent service)
        {
            Android.Host.Device.StopService(service);
        }
    }
}
