// Stand-in for the Android device: the state a phone keeps outside the app, and the input a user gives (each input waits until the app is quiet and reports what changed).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static partial class Device
    {
        private static readonly List<string> toasts = new List<string>();
        private static readonly List<string> logcat = new List<string>();

        private static bool online = true;
        private static IWebProxy proxy;

        /// <summary>The network switch that ConnectivityManager reads; a user toggles it (offline / online). Off, the web requests
        /// (RestSharp's) go to a proxy that refuses them, so they fail as with no network; the hub's HttpClient is left as it is.</summary>
        public static bool Online
        {
            get { return online; }
            set
            {
                if (online && !value)
                {
                    proxy = WebRequest.DefaultWebProxy;
                    WebRequest.DefaultWebProxy = new WebProxy("http://localhost:0");
                }
                else if (!online && value)
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
                online = value;
            }
        }

        /// <summary>Every toast shown so far, oldest first.</summary>
        public static IReadOnlyList<string> Toasts
        {
            get { lock (toasts) { return toasts.ToArray(); } }
        }

        /// <summary>The app's log (Android.Util.Log) and the device's own lines.</summary>
        public static IReadOnlyList<string> Logcat
        {
            get { lock (logcat) { return logcat.ToArray(); } }
        }

        /// <summary>The notifications in the status bar, as "title: text", in the order TapNotification numbers them.</summary>
        public static IReadOnlyList<string> Notifications
        {
            get { lock (notifications) { return notifications.Select(n => n.Notification.Title + ": " + n.Notification.Text).ToArray(); } }
        }

        /// <summary>A push message has come (customData, title, message); the App Center Push stand-in listens.</summary>
        public static event Action<IDictionary<string, string>, string, string> PushReceived;

        /// <summary>A fresh process of the app begins: package stand-ins drop the static state the old one had.</summary>
        public static event Action NewProcess;

        public static void ShowToast(string text)
        {
            lock (toasts)
            {
                toasts.Add(text);
            }
            WriteLog("I/Toast: " + text);
        }

        internal static void WriteLog(string line)
        {
            lock (logcat)
            {
                logcat.Add(line);
            }
        }

        /// <summary>Installs the app and starts its launcher activity (the one whose [Activity] says MainLauncher = true) in a fresh process.</summary>
        public static string Start(Assembly app)
        {
            Type launcher = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException(app.GetName().Name + " has no MainLauncher activity");
            AppResources.Load(app);
            return Start(new Intent(Application.Context, launcher));
        }

        /// <summary>Starts the activity the intent names (with its extras) in a fresh process of its app.</summary>
        public static string Start(Intent intent)
        {
            AppResources.Load(intent.Component.Assembly);
            EnsureThread();
            Call(() =>
            {
                KillProcess();
                NewProcess?.Invoke();
                Crash = null;
                DropAppWork();
                return 0;
            });
            var before = Call(Snapshot);
            Launch(intent);
            WaitIdle();
            return Report(before, null);
        }

        /// <summary>Taps the view with this id name (or, if no Resource.Id has that name, the view showing that text, else a foreign view's element showing it); with a position, the list row, tab, spinner item or the n-th such view.</summary>
        public static string Tap(string name, int position = -1)
        {
            return Input(() =>
            {
                if (position < 0 && ForeignTap(name) is Action element)
                {
                    return (element, null);
                }
                List<View> views = Find(name);
                if (position >= 0 && views[0] is AdapterView list)
                {
                    return Row(list, position, false);
                }
                if (position >= 0 && views[0] is TabLayout tabs)
                {
                    CheckRange(position, tabs.TabCount);
                    return (() => tabs.SelectTab(position), null);
                }
                View view = position >= 0 ? Nth(views, position) : views[0];
                if (view is SwipeRefreshLayout || view is AdapterView && !(view is Spinner))
                {
                    throw new ArgumentException(name + " is a " + view.GetType().Name + ": give a row position");
                }
                return view.Enabled ? (view.Tap, null) : (null, name + " is disabled");
            });
        }

        /// <summary>Long-presses a list row.</summary>
        public static string LongTap(string name, int position)
        {
            return Input(() => Row(Find(name)[0] as AdapterView ?? throw new ArgumentException(name + " is not a list"), position, true));
        }

        /// <summary>Types text into an EditText: it takes the focus, then its text becomes the given text.</summary>
        public static string Type(string name, string text)
        {
            return Input(() =>
            {
                var edit = Find(name)[0] as EditText ?? throw new ArgumentException(name + " is not an EditText");
                return edit.Enabled ? (() =>
                {
                    edit.RequestFocus();
                    edit.Text = text;
                }, null) : (null, name + " is disabled");
            });
        }

        /// <summary>Picks an item: a spinner's position, a list row, or a tab.</summary>
        public static string Pick(string name, int position)
        {
            return Input(() =>
            {
                View view = Find(name)[0];
                if (view is Spinner spinner)
                {
                    CheckRange(position, spinner.RawAdapter?.Count ?? 0);
                    return (() => spinner.SetSelection(position), null);
                }
                if (view is TabLayout tabs)
                {
                    CheckRange(position, tabs.TabCount);
                    return (() => tabs.SelectTab(position), null);
                }
                return Row(view as AdapterView ?? throw new ArgumentException(name + " is not a spinner, list or tab layout"), position, false);
            });
        }

        /// <summary>Chooses a menu item by id name: in the open popup menu, a bottom navigation, the drawer (position: an item of its submenu), the options menu, or "home" (the toolbar's navigation button).</summary>
        public static string Menu(string name, int position = -1)
        {
            return Input(() =>
            {
                int id = AppResources.TryId("id", name) ?? throw new ArgumentException("The app has no Resource.Id." + name);
                Activity activity = CurrentActivity ?? throw new InvalidOperationException("No activity is on the screen");
                if (windows.LastOrDefault() is PopupMenu popup)
                {
                    IMenuItem chosen = Visible(popup.Menu.FindItem(id)) ?? throw new ArgumentException("The popup menu has no item " + name);
                    return (() => popup.Choose(chosen), null);
                }
                if (id == Android.Resource.Id.Home)
                {
                    return (() => activity.OnOptionsItemSelected(new Views.MenuItem { ItemId = id }), null);
                }
                foreach (View view in ShownTree(Top()))
                {
                    if (view is BottomNavigationView bottom && Visible(bottom.Menu.FindItem(id)) is IMenuItem tab)
                    {
                        return (() => bottom.Select(tab), null);
                    }
                    if (view is NavigationView drawer && Visible(drawer.Menu.FindItem(id)) is IMenuItem item)
                    {
                        if ((drawer.ParentGroup as DrawerLayout)?.Locked == true)
                        {
                            return (null, "the drawer is locked closed");
                        }
                        if (position >= 0)
                        {
                            CheckRange(position, item.SubMenu?.Size() ?? 0);
                            item = item.SubMenu.GetItem(position);
                        }
                        IMenuItem selected = item;
                        return (() => drawer.Select(selected), null);
                    }
                }
                IMenuItem option = Visible(activity.OptionsMenu?.FindItem(id)) ?? throw new ArgumentException("No menu on the screen has an item " + name);
                return (() => activity.OnOptionsItemSelected(option), null);
            });
        }

        /// <summary>Presses the open dialog's button: "positive", "negative" or "neutral".</summary>
        public static string Button(string which)
        {
            return Input(() =>
            {
                var dialog = windows.LastOrDefault() as AlertDialog ?? throw new InvalidOperationException("No dialog is open");
                int button = which == "positive" ? AlertDialog.Positive : which == "negative" ? AlertDialog.Negative : which == "neutral" ? AlertDialog.Neutral : throw new ArgumentException("positive, negative or neutral, not " + which);
                return dialog.Buttons.ContainsKey(button) ? (() => dialog.Press(button), null) : throw new ArgumentException("The dialog has no " + which + " button");
            });
        }

        /// <summary>Sets the open date picker to the date (month 1–12) and confirms it.</summary>
        public static string Date(int year, int month, int day)
        {
            return Input(() =>
            {
                var picker = windows.LastOrDefault() as DatePickerDialog ?? throw new InvalidOperationException("No date picker is open");
                var date = new DateTime(year, month, day);
                return (() =>
                {
                    picker.Date = date;
                    picker.Press(AlertDialog.Positive);
                }, null);
            });
        }

        /// <summary>Sets the open time picker to the time and confirms it.</summary>
        public static string Time(int hour, int minute)
        {
            return Input(() =>
            {
                var picker = windows.LastOrDefault() as TimePickerDialog ?? throw new InvalidOperationException("No time picker is open");
                var time = new TimeSpan(hour, minute, 0);
                return (() =>
                {
                    picker.Time = time;
                    picker.Press(AlertDialog.Positive);
                }, null);
            });
        }

        /// <summary>Ticks or unticks an item of the open multi-choice dialog.</summary>
        public static string Check(int position)
        {
            return Input(() =>
            {
                var dialog = windows.LastOrDefault() as AlertDialog;
                if (dialog?.Items == null)
                {
                    throw new InvalidOperationException("No multi-choice dialog is open");
                }
                CheckRange(position, dialog.Items.Length);
                return (() => dialog.Check(position), null);
            });
        }

        /// <summary>Presses Back: the open popup or (cancelable) dialog goes, else an open drawer closes, else the activity's OnBackPressed.</summary>
        public static string Back()
        {
            return Input(() =>
            {
                Java.Lang.Object window = windows.LastOrDefault();
                if (window is PopupMenu popup)
                {
                    return (popup.Dismiss, null);
                }
                if (window is Dialog dialog)
                {
                    return dialog.Cancelable ? (dialog.Cancel, null) : (null, "the dialog is not cancelable");
                }
                Activity activity = CurrentActivity ?? throw new InvalidOperationException("No activity is on the screen");
                DrawerLayout drawer = ShownTree(activity.Decor).OfType<DrawerLayout>().FirstOrDefault(d => d.Open);
                return drawer != null ? (drawer.CloseDrawers, null) : (activity.OnBackPressed, null);
            });
        }

        /// <summary>Pulls a SwipeRefreshLayout down (it refreshes).</summary>
        public static string Refresh(string name)
        {
            return Input(() =>
            {
                var layout = Find(name)[0] as SwipeRefreshLayout ?? throw new ArgumentException(name + " is not a SwipeRefreshLayout");
                return (layout.Pull, null);
            });
        }

        /// <summary>Scrolls a list with a finger so that the row at the position is the first one shown.</summary>
        public static string Scroll(string name, int position)
        {
            return Input(() =>
            {
                var list = Find(name)[0] as AbsListView ?? throw new ArgumentException(name + " is not a list");
                return (() => list.ScrollBy(position), null);
            });
        }

        /// <summary>A push message arrives with customData { tip }.</summary>
        public static string Push(string tip, string title, string message)
        {
            return Input(() => (() => PushReceived?.Invoke(new Dictionary<string, string> { ["tip"] = tip }, title, message), null));
        }

        /// <summary>Shows the camera a QR code with this text: the running camera's detector finds it and its processor hears of it, on the camera's thread.</summary>
        public static string Scan(string text)
        {
            EnsureAlive();
            var before = Call(Snapshot);
            var camera = Call(() => Camera) ?? throw new InvalidOperationException("The camera is not on (no camera preview on the screen)");
            var frame = new Thread(() =>
            {
                try
                {
                    camera.Show(text);
                }
                catch (Exception e)
                {
                    var error = ExceptionDispatchInfo.Capture(e);
                    Post(error.Throw);
                }
            }) { Name = "CameraSource" };
            frame.Start();
            frame.Join();
            WaitIdle();
            return Report(before, null);
        }

        /// <summary>Taps the n-th notification (0 = oldest shown): its intent is sent; an auto-cancel one goes.</summary>
        public static string TapNotification(int n)
        {
            return Input(() =>
            {
                Notification notification;
                lock (notifications)
                {
                    CheckRange(n, notifications.Count);
                    notification = notifications[n].Notification;
                    if (notification.AutoCancel)
                    {
                        notifications.RemoveAt(n);
                    }
                }
                return (() => notification.ContentIntent?.Send(), null);
            });
        }

        /// <summary>The screen as text: title, the visible view tree (id names, types, texts, checked/enabled, list rows), the open dialogs and the notifications.</summary>
        public static string Screen()
        {
            return Call(() =>
            {
                LayoutNow();
                return Print();
            });
        }

        // An input: find its target on the UI thread (a mistake there is the caller's), then let the app react, wait, and report.
        private static string Input(Func<(Action Act, string Note)> find)
        {
            EnsureAlive();
            var before = Call(Snapshot);
            var (act, note) = Call(() =>
            {
                LayoutNow();
                return find();
            });
            if (act != null)
            {
                Post(act);
            }
            WaitIdle();
            return Report(before, note == null ? null : "no effect: " + note);
        }

        private static (Action, string) Row(AdapterView list, int position, bool longTap)
        {
            CheckRange(position, list.RawAdapter?.Count ?? 0);
            View row = list.GetChildAt(position);
            if (list is Spinner spinner)
            {
                return (() => spinner.SetSelection(position), null);
            }
            if (list is ExpandableListView expandable && !longTap)
            {
                var (group, child) = expandable.Unflatten(position);
                return child < 0 ? (() => expandable.ClickGroup(group), null) : (null, "no ChildClick listener");
            }
            if (list.RawAdapter is IListAdapter adapter && !adapter.IsEnabled(position))
            {
                return (null, "row " + position + " is not enabled");
            }
            long id = list.GetItemIdAtPosition(position);
            return longTap ? (() => list.PerformItemLongClick(row, position), null) : (() => list.PerformItemClick(row, position, id), null);
        }

        // The views with this id name (or showing this text) that a user can see, in screen order.
        private static List<View> Find(string name)
        {
            if (windows.LastOrDefault() is PopupMenu)
            {
                throw new InvalidOperationException("A popup menu is open: choose an item (Menu) or press Back");
            }
            int? id = AppResources.TryId("id", name);
            List<View> found = ShownTree(Top()).Where(v => id != null ? v.Id == id : v is TextView text && text.Text == name).ToList();
            return found.Count > 0 ? found : throw new ArgumentException("No view " + name + " is shown" + (id == null ? " (and the app has no Resource.Id." + name + ")" : ""));
        }

        // A tap on an element that a foreign view shows with this text, when no view of the app's own has this id name or text.
        private static Action ForeignTap(string text)
        {
            if (windows.LastOrDefault() is PopupMenu || AppResources.TryId("id", text) != null || ShownTree(Top()).Any(v => v is TextView shown && shown.Text == text))
            {
                return null;
            }
            return ShownTree(Top()).OfType<IForeignView>().Select(v => v.Tap(text)).FirstOrDefault(tap => tap != null);
        }

        private static View Top()
        {
            return (windows.LastOrDefault() as Dialog)?.Decor ?? CurrentActivity?.Decor ?? throw new InvalidOperationException("No activity is on the screen");
        }

        private static IEnumerable<View> ShownTree(View view)
        {
            yield return view;
            foreach (View child in view.Shown())
            {
                foreach (View shown in ShownTree(child))
                {
                    yield return shown;
                }
            }
        }

        private static IMenuItem Visible(IMenuItem item)
        {
            return item is Views.MenuItem menuItem && menuItem.Visible ? item : null;
        }

        private static View Nth(List<View> views, int position)
        {
            CheckRange(position, views.Count);
            return views[position];
        }

        private static void CheckRange(int position, int count)
        {
            if (position < 0 || position >= count)
            {
                throw new ArgumentOutOfRangeException(nameof(position), position, "there are " + count);
            }
        }

        private static (int Toasts, Activity Activity, int Notifications) Snapshot()
        {
            lock (notifications)
            {
                return (Toasts.Count, CurrentActivity, notifications.Count);
            }
        }

        // What an input changed: new toasts, another activity, new notifications, a crash.
        private static string Report((int Toasts, Activity Activity, int Notifications) before, string note)
        {
            var lines = new List<string>();
            if (note != null)
            {
                lines.Add(note);
            }
            lines.AddRange(Toasts.Skip(before.Toasts).Select(t => "toast: " + t));
            if (Crash != null)
            {
                lines.Add("CRASH: " + Crash.GetType().Name + ": " + Crash.Message);
                return string.Join(Environment.NewLine, lines);
            }
            var after = Call(Snapshot);
            if (after.Activity != before.Activity)
            {
                lines.Add("activity: " + (before.Activity?.GetType().Name ?? "(home screen)") + " -> " + (after.Activity?.GetType().Name ?? "(home screen)") + (after.Activity?.GetType() == before.Activity?.GetType() ? " (a new one)" : ""));
            }
            if (after.Notifications > before.Notifications)
            {
                lines.AddRange(Notifications.Skip(before.Notifications).Select(n => "notification: " + n));
            }
            return string.Join(Environment.NewLine, lines);
        }
    }

    /// <summary>A view of another stand-in (a Xamarin.Forms page's host) whose own elements a user taps by the text they show.</summary>
    public interface IForeignView
    {
        /// <summary>The tap on the element showing this text, or null if none does.</summary>
        Action Tap(string text);
    }
}
