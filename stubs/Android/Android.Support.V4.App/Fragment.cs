// Stand-in for the Android Support library: fragments and the activity that hosts them.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager childFragmentManager;

        public Bundle Arguments { get; set; }
        public FragmentActivity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public Android.Views.View View { get; internal set; }
        public string Tag { get; internal set; }
        internal int ContainerId { get; set; }
        internal bool Created { get; set; }

        public Context Context
        {
            get { return Activity; }
        }

        public FragmentManager ChildFragmentManager
        {
            get { return childFragmentManager ??= new FragmentManager(Activity, this); }
        }

        internal FragmentManager ChildManagerIfAny
        {
            get { return childFragmentManager; }
        }

        // Added, with a view that is in a shown window and visible.
        public bool IsVisible
        {
            get { return FragmentManager != null && FragmentManager.IsAdded(this) && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible; }
        }

        public string GetString(int resId)
        {
            // With no activity this throws NullReferenceException, whereas Android throws
            // IllegalStateException for a fragment that is not attached.
            return Activity.GetString(resId);
        }

        public string GetText(int resId)
        {
            return Activity.GetText(resId);
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnDestroyView()
        {
        }
    }

    public class DialogFragment : Fragment
    {
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager
        {
            get { return supportFragmentManager ??= new FragmentManager(this, null); }
        }

        // Back pops the fragment back stack first.
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
            {
                base.OnBackPressed();
            }
        }
    }

    /// <summary>
    /// RequestPermissions never calls the activity's OnRequestPermissionsResult, unlike Android,
    /// which always reports the outcome there.
    /// </summary>
    public static class ActivityCompat
    {
        // Declared permissions were granted at install; an undeclared one is refused without asking, as Android does.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
        }
    }

    public sealed class TaskStackBuilder : Java.Lang.Object
    {
        private readonly System.Collections.Generic.List<Intent> intents = new System.Collections.Generic.List<Intent>();

        private TaskStackBuilder()
        {
        }

        public static TaskStackBuilder Create(Context context)
        {
            return new TaskStackBuilder();
        }

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        public Android.App.PendingIntent GetPendingIntent(int requestCode, int flags)
        {
            // The flags are ignored here, unlike Android, where they decide how an existing
            // pending intent is reused or replaced.
            return Android.App.PendingIntent.GetActivities(requestCode, intents.ToArray());
        }
    }
}
