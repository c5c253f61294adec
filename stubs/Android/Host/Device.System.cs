// Stand-in for the Android device: the system side (activity stack and lifecycle, windows and dialogs, services, notifications, alarms, broadcasts, the camera).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Gms.Vision;
using Android.Views;

namespace Android.Host
{
    public static partial class Device
    {
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly List<Java.Lang.Object> windows = new List<Java.Lang.Object>();
        private static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        private static readonly List<(int Id, Notification Notification)> notifications = new List<(int, Notification)>();
        private static readonly HashSet<string> channels = new HashSet<string>();
        private static readonly List<Alarm> alarms = new List<Alarm>();
        private static int startId;
        private static bool inBackground;

        internal static CameraSource Camera { get; set; }

        /// <summary>The activity on the screen (null on the home screen).</summary>
        public static Activity CurrentActivity
        {
            get { return inBackground ? null : stack.LastOrDefault(); }
        }

        // startActivity is a request to the system: it may come from any thread and is served on the UI thread.
        internal static void Launch(Intent intent)
        {
            // Unlike Android's startActivity, which throws ActivityNotFoundException to its
            // caller, a missing or undeclared activity here makes StartNow throw later on the UI
            // thread, never in the calling code.
            Post(() => StartNow(intent));
        }

        private static void StartNow(Intent intent)
        {
            Type type = intent.Component;
            if (type == null || !typeof(Activity).IsAssignableFrom(type) || type.GetCustomAttribute<ActivityAttribute>() == null)
            {
                throw new Java.Lang.RuntimeException("ActivityNotFoundException: Unable to find explicit activity class " + type + "; have you declared this activity?");
            }
            // ClearTask takes effect here on its own, whereas Android honours
            // FLAG_ACTIVITY_CLEAR_TASK only together with FLAG_ACTIVITY_NEW_TASK.
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask))
            {
                foreach (Activity old in stack.ToList())
                {
                    stack.Remove(old);
                    Teardown(old);
                }
            }
            Activity previous = stack.LastOrDefault();
            var activity = (Activity)Activator.CreateInstance(type, BindingFlags.DoNotWrapExceptions | BindingFlags.Public | BindingFlags.Instance, null, null, null);
            activity.Intent = intent;
            if (previous?.State == ActivityState.Resumed)
            {
                previous.State = ActivityState.Paused;
            }
            stack.Add(activity);
            inBackground = false;
            WriteLog("I/ActivityManager: START " + type.Name);
            activity.PerformCreate();
            if (!activity.Finishing)
            {
                activity.State = ActivityState.Started;
                activity.PerformResume();
                Show(activity.Decor);
                Post(activity.CreateOptionsMenu);
            }
            if (previous != null && previous.State < ActivityState.Stopped)
            {
                previous.State = ActivityState.Stopped;
                if (previous.NoHistory)
                {
                    Finish(previous);
                }
            }
        }

        internal static void Finish(Activity activity)
        {
            activity.Finishing = true;
            Post(() => FinishNow(activity));
        }

        // The activity below comes back (restart, start, resume), then the finished one stops and is destroyed.
        private static void FinishNow(Activity activity)
        {
            if (!stack.Contains(activity))
            {
                return;
            }
            bool wasTop = activity == stack[stack.Count - 1];
            stack.Remove(activity);
            if (activity.State == ActivityState.Resumed)
            {
                activity.State = ActivityState.Paused;
            }
            Activity next = stack.LastOrDefault(a => !a.Finishing);
            if (wasTop && !inBackground && next != null && next == stack[stack.Count - 1] && next.State != ActivityState.Resumed)
            {
                next.PerformRestart();
                next.State = ActivityState.Started;
                next.PerformResume();
            }
            Teardown(activity);
        }

        private static void Teardown(Activity activity)
        {
            if (activity.State != ActivityState.Destroyed)
            {
                activity.State = ActivityState.Stopped;
                activity.PerformDestroy();
            }
            foreach (Java.Lang.Object window in windows.Where(w => OwnerOf(w) == activity).ToList())
            {
                Close(window);
            }
            Hide(activity.Decor);
        }

        internal static void FinishAffinity(Activity activity)
        {
            Post(() =>
            {
                int index = stack.IndexOf(activity);
                // Every activity below this one is finished here whatever its affinity, whereas
                // Android's finishAffinity finishes only those immediately below it that share its
                // task affinity.
                for (int i = index; i >= 0; i--)
                {
                    Finish(stack[i]);
                }
            });
        }

        // A new instance of the same activity with the same intent takes its place.
        internal static void Recreate(Activity activity)
        {
            Post(() =>
            {
                int index = stack.IndexOf(activity);
                if (index < 0 || activity.Finishing)
                {
                    return;
                }
                bool top = index == stack.Count - 1 && !inBackground;
                var fresh = (Activity)Activator.CreateInstance(activity.GetType(), BindingFlags.DoNotWrapExceptions | BindingFlags.Public | BindingFlags.Instance, null, null, null);
                fresh.Intent = activity.Intent;
                Teardown(activity);
                stack[index] = fresh;
                fresh.PerformCreate();
                if (top && !fresh.Finishing)
                {
                    fresh.State = ActivityState.Started;
                    fresh.PerformResume();
                    Show(fresh.Decor);
                    Post(fresh.CreateOptionsMenu);
                }
            });
        }

        internal static void MoveTaskToBack(Activity activity)
        {
            Post(() =>
            {
                inBackground = true;
                Activity top = stack.LastOrDefault();
                if (top != null && top.State < ActivityState.Stopped)
                {
                    top.State = ActivityState.Stopped;
                }
            });
        }

        private static void Show(WindowDecor decor)
        {
            decor.Shown = true;
            ViewGroup.Attach(decor, true);
            RequestTraversal();
        }

        private static void Hide(WindowDecor decor)
        {
            if (decor.Shown)
            {
                ViewGroup.Attach(decor, false);
                decor.Shown = false;
            }
        }

        // A dialog or popup menu shown over its activity; as on Android it needs the UI thread.
        internal static void Open(Java.Lang.Object window)
        {
            if (!IsUiThread)
            {
                throw new Java.Lang.RuntimeException("Can't create handler inside thread that has not called Looper.prepare()");
            }
            if (!windows.Contains(window))
            {
                windows.Add(window);
                if (window is Dialog dialog)
                {
                    Show(dialog.Decor);
                }
                RequestTraversal();
            }
        }

        internal static bool Close(Java.Lang.Object window)
        {
            if (!windows.Remove(window))
            {
                return false;
            }
            if (window is Dialog dialog)
            {
                Hide(dialog.Decor);
            }
            RequestTraversal();
            return true;
        }

        internal static bool IsOpen(Java.Lang.Object window)
        {
            return windows.Contains(window);
        }

        private static Context OwnerOf(Java.Lang.Object window)
        {
            return window is Dialog dialog ? dialog.Context : ((Android.Widget.PopupMenu)window).Context;
        }

        private static IEnumerable<View> Roots()
        {
            Activity top = CurrentActivity;
            if (top != null && top.Decor.Shown)
            {
                yield return top.Decor;
            }
            foreach (Dialog dialog in windows.OfType<Dialog>())
            {
                yield return dialog.Decor;
            }
        }

        // The service is made once (OnCreate); each start is an OnStartCommand, on the UI thread.
        internal static void StartService(Intent intent)
        {
            Post(() =>
            {
                Type type = intent.Component;
                // An explicit intent naming an undeclared service throws here on the UI thread,
                // whereas Android's startService returns null for a service that does not exist.
                if (type?.GetCustomAttribute<ServiceAttribute>() == null || !typeof(Service).IsAssignableFrom(type))
                {
                    throw new Java.Lang.RuntimeException("IllegalArgumentException: Service Intent must be explicit and declared: " + type);
                }
                if (!services.TryGetValue(type, out Service service))
                {
                    service = (Service)Activator.CreateInstance(type, BindingFlags.DoNotWrapExceptions | BindingFlags.Public | BindingFlags.Instance, null, null, null);
                    services[type] = service;
                    service.OnCreate();
                }
                service.OnStartCommand(intent, 0, ++startId);
            });
        }

        // Stopping a running service destroys it (OnDestroy), on the UI thread; one not running is left be.
        internal static void StopService(Intent intent)
        {
            Post(() =>
            {
                if (services.Remove(intent.Component, out Service service))
                {
                    service.OnDestroy();
                }
            });
        }

        // A broadcast goes to a new receiver instance on the UI thread.
        internal static void Broadcast(Intent intent)
        {
            Post(() =>
            {
                // Only the receiver named by the intent's Component gets the broadcast, and no
                // declaration check is made; receivers that Android would match through intent
                // filters get nothing here.
                var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.Component, BindingFlags.DoNotWrapExceptions | BindingFlags.Public | BindingFlags.Instance, null, null, null);
                receiver.OnReceive(Application.Context, intent);
            });
        }

        internal static void CreateChannel(string id)
        {
            lock (notifications)
            {
                channels.Add(id);
            }
        }

        // Since Android 8 a notification needs a channel the app has created, or it is not shown.
        internal static void Notify(int id, Notification notification)
        {
            lock (notifications)
            {
                // A channel is demanded for every notification, as for an app targeting Android 8
                // or later on such a device; Android still shows channel-less notifications of
                // apps with older targets.
                if (notification.ChannelId == null || !channels.Contains(notification.ChannelId))
                {
                    WriteLog("E/NotificationService: No Channel found for notification " + id);
                    return;
                }
                notifications.RemoveAll(n => n.Id == id);
                notifications.Add((id, notification));
            }
        }

        internal static void CancelNotification(int id)
        {
            lock (notifications)
            {
                notifications.RemoveAll(n => n.Id == id);
            }
        }

        // An alarm replaces any alarm with the same pending intent; when due it sends it.
        internal static void SetAlarm(DateTimeOffset at, PendingIntent operation)
        {
            lock (alarms)
            {
                CancelAlarm(operation);
                var alarm = new Alarm { Operation = operation };
                // The clamp caps the wait at uint.MaxValue - 2 ms, about 49.7 days, so an alarm
                // set 60 days ahead rings after about 49.7 days, whereas Android holds it until
                // its time; a time already past rings at once.
                long due = Math.Clamp((long)(at - DateTimeOffset.Now).TotalMilliseconds, 0, uint.MaxValue - 2);
                alarm.Timer = new Timer(_ => Ring(alarm), null, due, Timeout.Infinite);
                alarms.Add(alarm);
            }
        }

        internal static void CancelAlarm(PendingIntent operation)
        {
            lock (alarms)
            {
                foreach (Alarm alarm in alarms.Where(a => a.Operation.Matches(operation)).ToList())
                {
                    alarm.Timer.Dispose();
                    alarms.Remove(alarm);
                }
            }
        }

        private static void Ring(Alarm alarm)
        {
            lock (alarms)
            {
                if (!alarms.Remove(alarm))
                {
                    return;
                }
                alarm.Timer.Dispose();
            }
            alarm.Operation.Send();
        }

        /// <summary>Removes the app: its process, notifications, channels and alarms go.</summary>
        public static void Uninstall()
        {
            if (Running)
            {
                Call(() =>
                {
                    KillProcess();
                    return 0;
                });
            }
            lock (notifications)
            {
                notifications.Clear();
                channels.Clear();
            }
            lock (alarms)
            {
                alarms.ForEach(a => a.Timer.Dispose());
                alarms.Clear();
            }
        }

        private static void KillProcess()
        {
            foreach (Activity activity in stack)
            {
                Hide(activity.Decor);
            }
            stack.Clear();
            windows.Clear();
            services.Clear();
            Camera = null;
            inBackground = false;
        }

        private sealed class Alarm
        {
            internal PendingIntent Operation;
            internal Timer Timer;
        }
    }
}
