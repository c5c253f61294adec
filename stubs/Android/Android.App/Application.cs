// Stand-in for the Android platform: Android.App.Application, services and the platform FragmentManager.
using System;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; set; } = new Application();
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy()
        {
        }
    }

    // The app's fragments are all support fragments, so the platform FragmentManager never holds one.
    public class FragmentManager : Java.Lang.Object
    {
        public Fragment FindFragmentByTag(string tag)
        {
            return null;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public bool IsVisible
        {
            get { return false; }
        }
    }
}
