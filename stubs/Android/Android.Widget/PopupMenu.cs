// Stand-in for the Android platform: a popup menu becomes the device's open dialog until an item is chosen or it is dismissed.
using System;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Widget
{
    public class PopupMenu : Java.Lang.Object
    {
        private readonly Views.Menu menu = new Views.Menu();

        /// <summary>
        /// The anchor is ignored here, while Android shows the menu beside it.
        /// </summary>
        public PopupMenu(Context context, View anchor)
        {
            Context = context;
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        public IMenu Menu
        {
            get { return menu; }
        }

        internal Context Context { get; }

        public void Inflate(int menuRes)
        {
            menu.Inflate(menuRes);
        }

        public void Show()
        {
            Device.Open(this);
        }

        public void Dismiss()
        {
            if (Device.Close(this))
            {
                DismissEvent?.Invoke(this, new DismissEventArgs());
            }
        }

        internal void Choose(IMenuItem item)
        {
            var args = new MenuItemClickEventArgs(item);
            MenuItemClick?.Invoke(this, args);
            Dismiss();
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            internal MenuItemClickEventArgs(IMenuItem item)
            {
                Item = item;
            }

            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
        }
    }
}
