// Stand-in for the Android platform: a view keeps its state (id, text, visibility, listeners…); the device lays it out and prints it, nothing is drawn.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }

    public enum FocusSearchDirection
    {
        Up = 33
    }

    public class View : Java.Lang.Object
    {
        private ViewStates visibility;
        private bool enabled = true;
        private ViewGroup.LayoutParams layoutParameters;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context)
        {
        }

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Context Context { get; }
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public bool Focusable { get; set; }
        public Drawable Background { get; set; }
        public int Width { get; }
        public int Height { get; }
        public int MeasuredHeight { get; }
        public bool HasFocus { get; internal set; }
        internal ViewGroup ParentGroup { get; set; }
        // A fragment's screen: in a FrameLayout or RelativeLayout it is drawn over the children added before it.
        internal bool Covers { get; set; }
        internal int BackgroundResource { get; private set; }
        internal virtual bool FocusableInTouch => false;

        public ViewStates Visibility
        {
            get { return visibility; }
            set { visibility = value; RequestLayout(); VisibilityChanged(); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; RequestLayout(); }
        }

        public ViewGroup.LayoutParams LayoutParameters
        {
            get { return layoutParameters; }
            set { layoutParameters = value; RequestLayout(); }
        }

        // Attached: it hangs under a window (an activity's or a dialog's) that the device shows.
        internal bool IsAttachedToWindow
        {
            get { return Root is WindowDecor decor && decor.Shown; }
        }

        internal View Root
        {
            get { View view = this; while (view.ParentGroup != null) view = view.ParentGroup; return view; }
        }

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.From(context).Inflate(resource, root);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public View FindViewById(int id)
        {
            return id == -1 ? null : FindView(id);
        }

        internal virtual View FindView(int id)
        {
            return Id == id ? this : null;
        }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        // A finger down and up: touch listeners first; unless one consumes it, the view takes focus and clicks.
        internal void Tap()
        {
            if (Touch != null)
            {
                var down = new TouchEventArgs();
                Touch(this, down);
                var up = new TouchEventArgs();
                Touch(this, up);
                if (down.Handled || up.Handled)
                {
                    return;
                }
            }
            if (FocusableInTouch)
            {
                RequestFocus();
            }
            PerformClick();
        }

        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }

        public void SetBackgroundResource(int resid)
        {
            BackgroundResource = resid;
            RequestLayout();
        }

        public void SetBackgroundColor(Color color)
        {
            Background = null;
            BackgroundResource = 0;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        public void BringToFront()
        {
            ParentGroup?.MoveToFront(this);
        }

        public void ScrollTo(int x, int y)
        {
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
        }

        // Layout is the device's next traversal; touching an attached view off the UI thread fails as on Android.
        public void RequestLayout()
        {
            if (IsAttachedToWindow)
            {
                if (!Device.IsUiThread)
                {
                    throw new Java.Lang.RuntimeException("CalledFromWrongThreadException: Only the original thread that created a view hierarchy can touch its views.");
                }
                Device.RequestTraversal();
            }
        }

        public bool RequestFocus()
        {
            if (Root is WindowDecor decor && decor.Focused != this)
            {
                decor.Focused?.SetFocus(false);
                decor.Focused = this;
                SetFocus(true);
            }
            return true;
        }

        public void ClearFocus()
        {
            if (Root is WindowDecor decor && decor.Focused == this)
            {
                decor.Focused = null;
                SetFocus(false);
            }
        }

        private void SetFocus(bool hasFocus)
        {
            HasFocus = hasFocus;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));
        }

        // Called when the view joins or leaves a shown window.
        internal virtual void OnAttachChanged(bool attached)
        {
            if (!attached && Root is WindowDecor decor && decor.Focused == this)
            {
                decor.Focused = null;
            }
        }

        internal virtual void VisibilityChanged()
        {
        }

        // One traversal step for this view: the device calls it for every view that is not gone.
        internal virtual void Layout()
        {
        }

        // What the screen shows for this view besides its type and id.
        internal virtual string Describe()
        {
            return null;
        }

        // The children a user sees (all that are not gone, or the current page…).
        internal virtual IEnumerable<View> Shown()
        {
            yield break;
        }

        public class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; } = true;
        }

        public class FocusChangeEventArgs : EventArgs
        {
            internal FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & 0x3FFFFFFF) | (int)mode;
            }
        }
    }
}
