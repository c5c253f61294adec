// Stand-in for the Android platform: an activity, its attribute and its window (content view, title, options menu); the device runs its lifecycle.
using System;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public string Label { get; set; }
    }

    public class Activity : Context
    {
        private string title;

        public Activity()
        {
            Decor = new WindowDecor(this);
            Content = new Android.Widget.FrameLayout(this);
            Decor.AddView(Content);
            ActivityAttribute attribute = GetType().GetCustomAttribute<ActivityAttribute>();
            NoHistory = attribute?.NoHistory == true;
            title = AppResources.Text(attribute?.Label) ?? AppResources.Manifest.Label;
        }

        public Intent Intent { get; set; }
        public FragmentManager FragmentManager { get; } = new FragmentManager();

        public Application Application
        {
            get { return (Application)Application.Context; }
        }

        public string Title
        {
            get { return title; }
            set { title = value; TitleChanged(value); }
        }

        internal WindowDecor Decor { get; }
        internal Android.Widget.FrameLayout Content { get; }
        internal bool NoHistory { get; }
        internal ActivityState State { get; set; }
        internal bool Finishing { get; set; }
        internal Views.Menu OptionsMenu { get; private set; }

        public void SetTitle(int titleId)
        {
            Title = GetString(titleId);
        }

        public void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, Content);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return Decor.FindViewById(id);
        }

        public void RunOnUiThread(Action action)
        {
            if (Device.IsUiThread)
            {
                action();
            }
            else
            {
                Device.Post(action);
            }
        }

        public void Finish()
        {
            Device.Finish(this);
        }

        public void FinishAffinity()
        {
            Device.FinishAffinity(this);
        }

        public void Recreate()
        {
            Device.Recreate(this);
        }

        public bool MoveTaskToBack(bool nonRoot)
        {
            // Ignores nonRoot and always returns true, unlike Android, which returns false and
            // leaves the task in place when nonRoot is false and this activity is not the task's
            // root.
            Device.MoveTaskToBack(this);
            return true;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnRestart()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>The options menu is made again (OnCreateOptionsMenu) after the current work.</summary>
        public void InvalidateOptionsMenu()
        {
            OptionsMenu = null;
            Android.Host.Device.Post(CreateOptionsMenu);
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu)
        {
            return true;
        }

        public virtual bool OnOptionsItemSelected(IMenuItem item)
        {
            return false;
        }

        // Declared permissions are granted at install, so no request is ever answered here.
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        internal virtual void TitleChanged(string title)
        {
            Device.RequestTraversal();
        }

        internal virtual string ShownTitle
        {
            get { return title; }
        }

        internal void PerformCreate()
        {
            State = ActivityState.Created;
            // OnCreate always gets a null bundle here, while Android passes the saved state when
            // an activity is re-created.
            OnCreate(null);
        }

        internal void PerformRestart()
        {
            OnRestart();
        }

        internal void PerformResume()
        {
            State = ActivityState.Resumed;
            OnResume();
        }

        internal void PerformDestroy()
        {
            State = ActivityState.Destroyed;
            OnDestroy();
        }

        // The action bar's menu, made once after the first resume.
        internal void CreateOptionsMenu()
        {
            if (OptionsMenu == null && State == ActivityState.Resumed && !Finishing)
            {
                OptionsMenu = new Views.Menu();
                OnCreateOptionsMenu(OptionsMenu);
            }
        }
    }

    internal enum ActivityState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed
    }
}
