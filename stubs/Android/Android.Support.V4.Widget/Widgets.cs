// Stand-in for the Android Support library: the navigation drawer and pull-to-refresh layouts.
using System;
using Android.Content;
using Android.Views;

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public const int LockModeUnlocked = 0;
        public const int LockModeLockedClosed = 1;

        public DrawerLayout(Context context) : base(context)
        {
        }

        internal bool Open { get; private set; }
        internal bool Locked { get; private set; }

        public void SetDrawerLockMode(int lockMode)
        {
            Locked = lockMode == LockModeLockedClosed;
            if (Locked)
            {
                CloseDrawers();
            }
        }

        // The app may open a locked drawer; a user may not.
        public void OpenDrawer(int gravity)
        {
            // Gravity is ignored here: one flag stands for every drawer, where Android opens only
            // the drawer at that edge.
            Open = true;
            RequestLayout();
        }

        public void CloseDrawers()
        {
            Open = false;
            RequestLayout();
        }
    }

    public class SwipeRefreshLayout : ViewGroup
    {
        private bool refreshing;

        public SwipeRefreshLayout(Context context) : base(context)
        {
        }

        public event EventHandler Refresh;

        public bool Refreshing
        {
            get { return refreshing; }
            set { refreshing = value; RequestLayout(); }
        }

        /// <summary>
        /// Ignored in this stub, where Android sets the spinner's colors.
        /// </summary>
        public void SetColorSchemeResources(params int[] colorResIds)
        {
        }

        public void SetColorSchemeColors(params int[] colors)
        {
        }

        // A user's pull: the spinner shows and the listener is told.
        internal void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }

        internal override string Describe()
        {
            return refreshing ? "(refreshing)" : null;
        }
    }
}
