// Stand-in for the Android platform: lists, grids and spinners; on layout each asks its adapter for its rows' views.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum ScrollState
    {
        Idle = 0,
        TouchScroll = 1
    }

    public abstract class AdapterView : ViewGroup
    {
        public const long InvalidRowId = long.MinValue;
        private bool dirty;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        public int FirstVisiblePosition { get; internal set; }
        internal abstract IAdapter RawAdapter { get; }

        public long GetItemIdAtPosition(int position)
        {
            return RawAdapter == null || position < 0 ? InvalidRowId : RawAdapter.GetItemId(position);
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }

        internal bool PerformItemLongClick(View view, int position)
        {
            var args = new ItemLongClickEventArgs(this, view, position, GetItemIdAtPosition(position));
            ItemLongClick?.Invoke(this, args);
            return ItemLongClick != null && args.Handled;
        }

        internal void DataChanged()
        {
            dirty = true;
            RequestLayout();
        }

        internal override void OnAttachChanged(bool attached)
        {
            base.OnAttachChanged(attached);
            dirty |= attached;
        }

        // The rows this view shows, by adapter position.
        internal virtual IEnumerable<int> RowPositions
        {
            get { return Enumerable.Range(0, RawAdapter?.Count ?? 0); }
        }

        // A fresh view per row from the adapter, as a list does when laid out after a change.
        internal override void Layout()
        {
            if (!dirty)
            {
                return;
            }
            dirty = false;
            while (ChildCount > 0)
            {
                RemoveViewAt(ChildCount - 1);
            }
            foreach (int position in RowPositions.ToList())
            {
                // convertView is always null, so no view is ever reused, and every row the adapter
                // has is built. Android's ListView builds only the rows on screen and passes
                // recycled views back in.
                AddView(RawAdapter.GetView(position, null, this) ?? throw new Java.Lang.RuntimeException("NullPointerException: the adapter gave no view for row " + position));
            }
        }

        internal void RaiseSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, GetItemIdAtPosition(position)));
        }

        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            internal ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }

            public bool Handled { get; set; } = true;
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            internal ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        private T adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public T Adapter
        {
            get
            {
                return adapter;
            }
            set
            {
                if (adapter is BaseAdapter old)
                {
                    old.Changed -= DataChanged;
                }
                adapter = value;
                if (adapter is BaseAdapter observed)
                {
                    observed.Changed += DataChanged;
                }
                AdapterSet();
                DataChanged();
            }
        }

        internal override IAdapter RawAdapter
        {
            get { return adapter; }
        }

        internal virtual void AdapterSet()
        {
        }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        // A finger scroll that leaves the given row at the top.
        internal void ScrollBy(int firstVisible)
        {
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(ScrollState.TouchScroll));
            FirstVisiblePosition = firstVisible;
            ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(ScrollState.Idle));
        }

        public class ScrollStateChangedEventArgs : EventArgs
        {
            internal ScrollStateChangedEventArgs(ScrollState scrollState)
            {
                ScrollState = scrollState;
            }

            public ScrollState ScrollState { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public int DividerHeight { get; set; } = 1;

        public void SetSelection(int position)
        {
            FirstVisiblePosition = Math.Max(0, position);
        }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context)
        {
        }
    }

    // Rows are groups and the children of expanded groups, in one flat list.
    public class ExpandableListView : ListView
    {
        private readonly HashSet<int> expanded = new HashSet<int>();

        public ExpandableListView(Context context) : base(context)
        {
        }

        public event EventHandler<GroupClickEventArgs> GroupClick;

        public IExpandableListAdapter ExpandableListAdapter { get; private set; }

        /// <summary>
        /// Setting Adapter directly is not refused in this stub, where Android's ExpandableListView
        /// throws and takes its adapter only through this method.
        /// </summary>
        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (ExpandableListAdapter is BaseExpandableListAdapter old)
            {
                old.Changed -= DataChanged;
            }
            ExpandableListAdapter = adapter;
            expanded.Clear();
            if (adapter is BaseExpandableListAdapter observed)
            {
                observed.Changed += DataChanged;
            }
            Adapter = adapter == null ? null : new Connector(this);
        }

        public bool IsGroupExpanded(int groupPosition)
        {
            return expanded.Contains(groupPosition);
        }

        public bool ExpandGroup(int groupPosition)
        {
            bool changed = expanded.Add(groupPosition);
            DataChanged();
            return changed;
        }

        public bool CollapseGroup(int groupPosition)
        {
            bool changed = expanded.Remove(groupPosition);
            DataChanged();
            return changed;
        }

        // (group, child) of a flat row; child is -1 for a group row.
        internal (int Group, int Child) Unflatten(int flat)
        {
            for (int group = 0; group < ExpandableListAdapter.GroupCount; group++)
            {
                if (flat == 0)
                {
                    return (group, -1);
                }
                flat--;
                int children = expanded.Contains(group) ? ExpandableListAdapter.GetChildrenCount(group) : 0;
                if (flat < children)
                {
                    return (group, flat);
                }
                flat -= children;
            }
            throw new ArgumentOutOfRangeException(nameof(flat));
        }

        // A tap on a group row: the GroupClick handlers, else the group opens or closes.
        internal void ClickGroup(int group)
        {
            var args = new GroupClickEventArgs(group);
            GroupClick?.Invoke(this, args);
            if (GroupClick == null || !args.Handled)
            {
                if (!CollapseGroup(group))
                {
                    ExpandGroup(group);
                }
            }
        }

        public class GroupClickEventArgs : EventArgs
        {
            internal GroupClickEventArgs(int groupPosition)
            {
                GroupPosition = groupPosition;
            }

            public int GroupPosition { get; }
            public bool Handled { get; set; } = true;
        }

        private sealed class Connector : BaseAdapter
        {
            private readonly ExpandableListView list;

            internal Connector(ExpandableListView list)
            {
                this.list = list;
            }

            public override int Count
            {
                get { return Enumerable.Range(0, list.ExpandableListAdapter.GroupCount).Sum(g => 1 + (list.IsGroupExpanded(g) ? list.ExpandableListAdapter.GetChildrenCount(g) : 0)); }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                var (group, child) = list.Unflatten(position);
                return child < 0 ? list.ExpandableListAdapter.GetGroup(group) : list.ExpandableListAdapter.GetChild(group, child);
            }

            /// <summary>
            /// Raw group and child ids are returned, so a group and a child may share an id.
            /// Android's connector returns the adapter's combined ids, which keep the two apart.
            /// </summary>
            public override long GetItemId(int position)
            {
                var (group, child) = list.Unflatten(position);
                return child < 0 ? list.ExpandableListAdapter.GetGroupId(group) : list.ExpandableListAdapter.GetChildId(group, child);
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var (group, child) = list.Unflatten(position);
                return child < 0
                    ? list.ExpandableListAdapter.GetGroupView(group, list.IsGroupExpanded(group), convertView, parent)
                    : list.ExpandableListAdapter.GetChildView(group, child, child == list.ExpandableListAdapter.GetChildrenCount(group) - 1, convertView, parent);
            }
        }
    }

    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        private int selected = -1;
        private int notified = -1;

        protected AbsSpinner(Context context) : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public int SelectedItemPosition
        {
            get { return selected; }
        }

        public long SelectedItemId
        {
            get { return GetItemIdAtPosition(selected); }
        }

        public Java.Lang.Object SelectedItem
        {
            get { return selected < 0 || RawAdapter == null ? null : RawAdapter.GetItem(selected); }
        }

        // Takes effect at the next layout, which then tells the ItemSelected handlers.
        public void SetSelection(int position)
        {
            selected = RawAdapter == null || position < 0 || position >= RawAdapter.Count ? -1 : position;
            DataChanged();
        }

        internal override void AdapterSet()
        {
            selected = RawAdapter?.Count > 0 ? 0 : -1;
            notified = -1;
        }

        internal override IEnumerable<int> RowPositions
        {
            get { return selected < 0 ? Enumerable.Empty<int>() : new[] { selected }; }
        }

        // As AdapterView.checkSelectionChanged: a changed selection is told after the layout, in a message of its own.
        internal override void Layout()
        {
            base.Layout();
            if (selected != notified && selected >= 0)
            {
                notified = selected;
                int position = selected;
                Device.Post(() => RaiseSelected(position));
            }
        }
    }

    /// <summary>
    /// Adding an ItemClick handler is allowed in this stub, where Android's Spinner throws when an
    /// item click listener is set.
    /// </summary>
    public class Spinner : AbsSpinner, IDialogInterfaceOnClickListener
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs, 0)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public virtual void OnClick(IDialogInterface dialog, int which)
        {
            SetSelection(which);
            dialog.Dismiss();
        }
    }
}
