// Stand-in for the Android platform: adapters, which the lists ask for each row's view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual bool IsEnabled(int position)
        {
            return true;
        }

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            return Java.Lang.Object.Wrap(this[position]);
        }
    }

    // Each row is the resource's layout (the framework's simple items are one TextView) with the item's text.
    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        private readonly Context context;
        private readonly int resource;
        private readonly int textViewResourceId;
        private readonly List<T> objects;
        private int dropDownResource;

        public ArrayAdapter(Context context, int resource, IList<T> objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
        {
            this.context = context;
            this.resource = dropDownResource = resource;
            this.textViewResourceId = textViewResourceId;
            this.objects = new List<T>(objects);
        }

        public override int Count
        {
            get { return objects.Count; }
        }

        public override T this[int position]
        {
            get { return objects[position]; }
        }

        public void SetDropDownViewResource(int resource)
        {
            dropDownResource = resource;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// convertView is never reused: each call builds a new view, whereas Android's ArrayAdapter
        /// fills a non-null convertView again instead of inflating another.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return Create(resource, position, parent);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return Create(dropDownResource, position, parent);
        }

        private View Create(int layout, int position, ViewGroup parent)
        {
            // Any framework layout id (top byte 0x01) yields a single TextView with id text1 here,
            // even where Android would inflate a framework layout holding more than one view.
            View view = (uint)layout >> 24 == 0x01
                ? new TextView(context) { Id = Android.Host.AppResources.FrameworkText1 }
                : LayoutInflater.From(context).Inflate(layout, parent, false);
            TextView text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text == null)
            {
                // This throws a RuntimeException whose message names IllegalStateException, not an
                // IllegalStateException as Android does, so a catch of that type does not see it.
                throw new Java.Lang.RuntimeException("IllegalStateException: ArrayAdapter requires the resource ID to be a TextView");
            }
            text.Text = objects[position]?.ToString();
            return view;
        }
    }

    public interface IExpandableListAdapter
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event Action Changed;

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }

        public abstract int GetChildrenCount(int groupPosition);

        public abstract Java.Lang.Object GetGroup(int groupPosition);

        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);

        public abstract long GetGroupId(int groupPosition);

        public abstract long GetChildId(int groupPosition, int childPosition);

        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);

        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public void NotifyDataSetChanged()
        {
            Changed?.Invoke();
        }
    }
}
