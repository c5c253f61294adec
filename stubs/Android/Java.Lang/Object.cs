// Stand-in for Java.Interop: the base of every Java peer; its handle refers to the Java-side object behind it.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Java.Side;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        private static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        private static readonly ConditionalWeakTable<object, Object> peers = new ConditionalWeakTable<object, Object>();
        private readonly bool ownJavaSide;
        private IntPtr handle;

        // An object made in C# (a platform stand-in, a view holder…) is its own Java side; it gets a handle when first passed to Java.
        public Object()
        {
            ownJavaSide = true;
        }

        // A peer of an object that lives on the Java side.
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get { return handle != IntPtr.Zero || !ownJavaSide ? handle : handle = JavaVm.Ref(this); }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return typeof(Object); }
        }

        // Handles here last as long as their Java-side object, so each ownership just keeps the handle; the peer is remembered for that object.
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
            if (value != IntPtr.Zero)
            {
                peers.AddOrUpdate(JavaVm.Deref(value), this);
            }
        }

        // The peer of the object a handle refers to: the object itself if it is a C# one, else its existing peer, else a new peer of T.
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            object target = JavaVm.Deref(handle);
            if (target == null || target is T)
            {
                return (T)target;
            }
            if (peers.TryGetValue(target, out Object peer))
            {
                return (T)(object)peer;
            }
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }

        // As in Xamarin, a peer's ToString is the Java object's toString().
        public override string ToString()
        {
            return ownJavaSide || handle == IntPtr.Zero ? base.ToString() : JavaVm.Deref(handle).ToString();
        }

        public virtual void Dispose()
        {
        }
    }
}
