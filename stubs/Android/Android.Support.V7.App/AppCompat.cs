// Stand-in for the Android Support library (AppCompat): the activity with a toolbar as its action bar, its alert dialog and drawer toggle.
using Android.Content;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }

        // The toolbar shows the activity's title from now on.
        public void SetSupportActionBar(Toolbar toolbar)
        {
            SupportActionBar = toolbar == null ? null : new ActionBar(toolbar) { Title = Title };
        }

        internal override void TitleChanged(string title)
        {
            if (SupportActionBar != null)
            {
                SupportActionBar.Title = title;
            }
            base.TitleChanged(title);
        }

        internal override string ShownTitle
        {
            get { return SupportActionBar == null ? base.ShownTitle : SupportActionBar.ShowTitle ? SupportActionBar.Title : ""; }
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar(Toolbar toolbar)
        {
            Toolbar = toolbar;
        }

        internal Toolbar Toolbar { get; }
        internal bool ShowTitle { get; private set; } = true;

        public string Title
        {
            get { return Toolbar.Title; }
            set { Toolbar.Title = value; }
        }

        /// <summary>
        /// These three setters do nothing in this stub, while AppCompat's ActionBar changes the
        /// home button and its icon.
        /// </summary>
        public void SetDefaultDisplayHomeAsUpEnabled(bool enabled)
        {
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void SetHomeAsUpIndicator(int resId)
        {
        }

        public void SetDisplayShowTitleEnabled(bool showTitle)
        {
            ShowTitle = showTitle;
        }
    }

    /// <summary>
    /// The toggle does nothing in this stub; AppCompat's toggle draws the drawer icon, and
    /// SyncState updates that icon from the drawer's state.
    /// </summary>
    public class ActionBarDrawerToggle : Java.Lang.Object
    {
        public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
        }

        public void SyncState()
        {
        }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        internal AlertDialog(Context context) : base(context)
        {
        }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context)
            {
            }

            public new AlertDialog Create()
            {
                return (AlertDialog)base.Create();
            }

            internal override Android.App.AlertDialog Make(Context context)
            {
                return new AlertDialog(context);
            }
        }
    }
}
