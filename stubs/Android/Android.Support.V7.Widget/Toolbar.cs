// Stand-in for the Android Support library (AppCompat): the toolbar, which shows a title when it is the action bar.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        private string title;

        public Toolbar(Context context) : base(context)
        {
        }

        public Drawable NavigationIcon { get; set; }

        internal string Title
        {
            get { return title; }
            set { title = value; RequestLayout(); }
        }

        public void SetTitleTextColor(int color)
        {
        }

        internal override string Describe()
        {
            return title == null ? null : "\"" + title + "\"";
        }

        public class NavigationClickEventArgs : EventArgs
        {
        }
    }
}
