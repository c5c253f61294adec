// Stand-in for the Android platform: Intent, BroadcastReceiver and the dialog interfaces of Android.Content.
using System;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTask = 0x8000
    }

    public class Intent : Java.Lang.Object
    {
        private readonly Bundle extras = new Bundle();

        /// <summary>
        /// The context is ignored here; Android reads its package name to build the component,
        /// while this stub keeps only the C# type.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        // The component is the C# type of the activity, service or receiver.
        public Type Component { get; }

        public ActivityFlags Flags { get; private set; }

        public Bundle Extras
        {
            get { return extras.Values.Count == 0 ? null : new Bundle(extras); }
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            extras.Values[name] = value;
            return this;
        }

        public Intent PutExtras(Bundle extras)
        {
            this.extras.PutAll(extras);
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.GetString(name);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return extras.Values.TryGetValue(name, out object value) && value is int number ? number : defaultValue;
        }

        // Intent.filterEquals: the same target, extras aside.
        internal bool FilterEquals(Intent other)
        {
            // Only the component is compared in this stub, while Android's filterEquals also
            // compares action, data, MIME type, package and categories.
            return other != null && other.Component == Component;
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnMultiChoiceClickListener
    {
        void OnClick(IDialogInterface dialog, int which, bool isChecked);
    }

    public interface IDialogInterfaceOnCancelListener
    {
        void OnCancel(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}
