// Stand-in for the Android platform: the root of a window the device shows (an activity's or a dialog's); it holds the focus.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    internal sealed class WindowDecor : FrameLayout
    {
        internal WindowDecor(Context context) : base(context)
        {
        }

        internal View Focused { get; set; }

        // Shown: added to the screen (an activity after its first resume, a dialog while open).
        internal bool Shown { get; set; }
    }

    public class KeyEventArgs : System.EventArgs
    {
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    // Its surface exists while it is shown: the device creates it on layout and destroys it when the view goes or leaves the window.
    public class SurfaceView : View, ISurfaceHolder
    {
        private readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
        private bool created;

        public SurfaceView(Context context) : base(context)
        {
        }

        public ISurfaceHolder Holder
        {
            get { return this; }
        }

        public void AddCallback(ISurfaceHolderCallback callback)
        {
            callbacks.Add(callback);
        }

        internal override void Layout()
        {
            if (!created && Visibility == ViewStates.Visible)
            {
                created = true;
                Android.Host.Device.Post(() =>
                {
                    foreach (ISurfaceHolderCallback callback in callbacks.ToList())
                    {
                        callback.SurfaceCreated(this);
                        callback.SurfaceChanged(this, Android.Graphics.Format.Unknown, Width, Height);
                    }
                });
            }
            else if (created && Visibility != ViewStates.Visible)
            {
                Destroy();
            }
        }

        internal override void OnAttachChanged(bool attached)
        {
            base.OnAttachChanged(attached);
            if (!attached)
            {
                Destroy();
            }
        }

        internal override void VisibilityChanged()
        {
            if (Visibility == ViewStates.Gone)
            {
                Destroy();
            }
        }

        private void Destroy()
        {
            if (created)
            {
                created = false;
                foreach (ISurfaceHolderCallback callback in callbacks.ToList())
                {
                    callback.SurfaceDestroyed(this);
                }
            }
        }

        internal override string Describe()
        {
            return created ? "(camera preview)" : null;
        }
    }
}
