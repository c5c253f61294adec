// Stand-in for the Android Design library: bottom navigation, the drawer's navigation view and tabs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    public class BottomNavigationView : FrameLayout
    {
        private readonly Views.Menu menu = new Views.Menu();
        private IOnNavigationItemSelectedListener listener;
        private int selectedItemId;

        public BottomNavigationView(Context context) : base(context)
        {
        }

        public IMenu Menu
        {
            get { return menu; }
        }

        // Setting it acts as a tap on that item.
        public int SelectedItemId
        {
            get { return selectedItemId; }
            set { IMenuItem item = menu.FindItem(value); if (item != null) Select(item); }
        }

        internal Views.Menu Items
        {
            get { return menu; }
        }

        public void InflateMenu(int resId)
        {
            menu.Inflate(resId);
            selectedItemId = menu.Items.FirstOrDefault()?.ItemId ?? 0;
        }

        public void SetOnNavigationItemSelectedListener(IOnNavigationItemSelectedListener listener)
        {
            this.listener = listener;
        }

        // The item becomes the selected one unless the listener refuses it.
        internal void Select(IMenuItem item)
        {
            if (listener == null || listener.OnNavigationItemSelected(item))
            {
                selectedItemId = item.ItemId;
                RequestLayout();
            }
        }

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }
    }

    public class NavigationView : FrameLayout
    {
        private readonly Views.Menu menu = new Views.Menu();
        private readonly List<View> headers = new List<View>();

        public NavigationView(Context context) : base(context)
        {
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public IMenu Menu
        {
            get { return menu; }
        }

        internal Views.Menu Items
        {
            get { return menu; }
        }

        public View InflateHeaderView(int res)
        {
            // Android places headers in a header layout above the menu, but here each header is
            // added straight to this view.
            View header = LayoutInflater.From(Context).Inflate(res, this, false);
            headers.Add(header);
            AddView(header);
            return header;
        }

        public View GetHeaderView(int index)
        {
            // An index past the last header throws here, while Android returns null from the
            // header layout's child list.
            return headers[index];
        }

        public void InflateMenu(int resId)
        {
            menu.Inflate(resId);
        }

        internal void Select(IMenuItem item)
        {
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(item));
        }

        internal override string Describe()
        {
            return ParentGroup is DrawerLayout drawer ? (drawer.Open ? "(drawer open)" : "(drawer closed)") : null;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            internal NavigationItemSelectedEventArgs(IMenuItem menuItem)
            {
                MenuItem = menuItem;
            }

            public IMenuItem MenuItem { get; }
        }

        public interface IOnNavigationItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem menuItem);
        }
    }

    // A tab per page of the pager; selecting a tab turns the page, turning the page selects its tab.
    public class TabLayout : FrameLayout
    {
        private ViewPager pager;

        public TabLayout(Context context) : base(context)
        {
        }

        public void SetupWithViewPager(ViewPager viewPager)
        {
            if (pager != null)
            {
                pager.PageSelected -= PageSelected;
            }
            pager = viewPager;
            if (pager != null)
            {
                pager.PageSelected += PageSelected;
            }
            RequestLayout();
        }

        internal int TabCount
        {
            get { return pager?.Titles.Count ?? 0; }
        }

        internal void SelectTab(int position)
        {
            pager?.SetCurrentItem(position, true);
        }

        private void PageSelected(int position)
        {
            RequestLayout();
        }

        internal override string Describe()
        {
            return pager == null ? null : string.Join(" | ", pager.Titles.Select((t, i) => i == pager.CurrentItem ? "[" + t + "]" : t));
        }
    }
}
