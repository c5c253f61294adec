// Stand-in for the Android platform: a view with children and their layout parameters.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        internal IReadOnlyList<View> Children
        {
            get { return children; }
        }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, children.Count);
        }

        public void AddView(View child, int index)
        {
            if (child.ParentGroup != null)
            {
                throw new Java.Lang.RuntimeException("IllegalStateException: The specified child already has a parent. You must call removeView() on the child's parent first.");
            }
            child.LayoutParameters ??= GenerateDefaultLayoutParams();
            children.Insert(index < 0 ? children.Count : index, child);
            child.ParentGroup = this;
            if (IsAttachedToWindow)
            {
                Attach(child, true);
            }
            RequestLayout();
        }

        public void RemoveView(View view)
        {
            RemoveViewAt(children.IndexOf(view));
        }

        public void RemoveAllViews()
        {
            while (children.Count > 0)
            {
                RemoveViewAt(children.Count - 1);
            }
        }

        internal void RemoveViewAt(int index)
        {
            if (index < 0)
            {
                return;
            }
            View child = children[index];
            bool attached = IsAttachedToWindow;
            if (attached)
            {
                // As on Android, a focused view that leaves with this child loses focus, and its listener hears it.
                for (View v = (Root as WindowDecor)?.Focused; v != null; v = v.ParentGroup)
                {
                    if (v == child)
                    {
                        ((WindowDecor)Root).Focused.ClearFocus();
                        break;
                    }
                }
                Attach(child, false);
            }
            children.RemoveAt(index);
            child.ParentGroup = null;
            RequestLayout();
        }

        internal void MoveToFront(View child)
        {
            children.Remove(child);
            children.Add(child);
            RequestLayout();
        }

        internal static void Attach(View view, bool attached)
        {
            view.OnAttachChanged(attached);
            if (view is ViewGroup group)
            {
                foreach (View child in group.children.ToList())
                {
                    Attach(child, attached);
                }
            }
        }

        internal override View FindView(int id)
        {
            return base.FindView(id) ?? children.Select(c => c.FindView(id)).FirstOrDefault(v => v != null);
        }

        internal override IEnumerable<View> Shown()
        {
            int top = this is Android.Widget.FrameLayout || this is Android.Widget.RelativeLayout ? children.FindLastIndex(c => c.Covers && c.Visibility == ViewStates.Visible) : -1;
            return children.Skip(System.Math.Max(top, 0)).Where(c => c.Visibility == ViewStates.Visible);
        }

        internal virtual LayoutParams GenerateDefaultLayoutParams()
        {
            // Every group gives MarginLayoutParams in this stub, where Android's ViewGroup default
            // is a plain LayoutParams without margins.
            return new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            /// <summary>
            /// The top value is dropped, as this stub has no TopMargin; Android keeps it in
            /// topMargin.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
