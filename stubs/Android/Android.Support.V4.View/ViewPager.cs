// Stand-in for the Android Support library: the pager shows one page; on layout it keeps the current page and its neighbours instantiated, as ViewPager does.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return null;
        }

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }

        internal abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        internal abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object item);

        internal abstract void FinishUpdate(ViewGroup container);

        internal abstract Android.Views.View ViewOf(Java.Lang.Object item);
    }

    public class ViewPager : ViewGroup
    {
        private readonly Dictionary<int, Java.Lang.Object> items = new Dictionary<int, Java.Lang.Object>();
        private PagerAdapter adapter;
        private bool dirty;

        public ViewPager(Context context) : base(context)
        {
        }

        internal event Action<int> PageSelected;

        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                if (adapter != null)
                {
                    adapter.Changed -= DataChanged;
                    foreach (var item in items)
                    {
                        adapter.DestroyItem(this, item.Key, item.Value);
                    }
                    adapter.FinishUpdate(this);
                    items.Clear();
                }
                adapter = value;
                CurrentItem = 0;
                if (adapter != null)
                {
                    adapter.Changed += DataChanged;
                }
                DataChanged();
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // smoothScroll is ignored, so the page always changes at once, where ViewPager
            // animates the scroll when it is true.
            item = Math.Max(0, Math.Min(item, (adapter?.Count ?? 1) - 1));
            if (item != CurrentItem)
            {
                CurrentItem = item;
                PageSelected?.Invoke(item);
            }
            DataChanged();
        }

        internal IReadOnlyList<string> Titles
        {
            get { return adapter == null ? new string[0] : Enumerable.Range(0, adapter.Count).Select(i => adapter.GetPageTitleFormatted(i)?.ToString()).ToList(); }
        }

        private void DataChanged()
        {
            dirty = true;
            RequestLayout();
        }

        // Pages next to the current one exist; the others are destroyed.
        internal override void Layout()
        {
            if (!dirty || adapter == null)
            {
                return;
            }
            dirty = false;
            // No StartUpdate call reaches the adapter before pages are destroyed or made; only
            // FinishUpdate follows. Android's ViewPager calls startUpdate first on each populate.
            int count = adapter.Count;
            foreach (int position in items.Keys.Where(p => Math.Abs(p - CurrentItem) > 1 || p >= count).ToList())
            {
                adapter.DestroyItem(this, position, items[position]);
                items.Remove(position);
            }
            for (int position = Math.Max(0, CurrentItem - 1); position <= Math.Min(count - 1, CurrentItem + 1); position++)
            {
                if (!items.ContainsKey(position))
                {
                    items[position] = adapter.InstantiateItem(this, position);
                }
            }
            adapter.FinishUpdate(this);
        }

        internal override IEnumerable<Android.Views.View> Shown()
        {
            Android.Views.View page = items.TryGetValue(CurrentItem, out Java.Lang.Object item) ? adapter.ViewOf(item) : null;
            return page != null && page.Visibility == ViewStates.Visible && page.ParentGroup == this ? new[] { page } : Enumerable.Empty<Android.Views.View>();
        }
    }
}
