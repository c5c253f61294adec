// Stand-in for the Android device: the UI thread (one thread with its SynchronizationContext), layout traversals, crashes, and waiting until the app is quiet.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Views;

namespace Android.Host
{
    public static partial class Device
    {
        private static readonly object gate = new object();
        private static readonly Queue<(Action Action, bool System)> queue = new Queue<(Action, bool)>();
        private static readonly HttpWatch http = new HttpWatch();
        private static Thread uiThread;
        private static bool busy;
        private static DateTime lastWork;
        private static bool traversalPending;
        private static bool traversing;
        private static bool traverseAgain;

        /// <summary>How long the UI thread must have had nothing to do (and no request be under way) before an input counts as done.</summary>
        public static TimeSpan QuietTime { get; set; } = TimeSpan.FromMilliseconds(400);

        /// <summary>The longest an input waits for the app to become quiet.</summary>
        public static TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(30);

        /// <summary>The exception that crashed the app (escaped its code on the UI thread), or null; the app has stopped until the next Start.</summary>
        public static Exception Crash { get; private set; }

        public static bool IsUiThread
        {
            get { return Thread.CurrentThread == uiThread; }
        }

        internal static bool Running
        {
            get { return uiThread != null; }
        }

        /// <summary>Runs the action on the UI thread after the work already queued there.</summary>
        public static void Post(Action action)
        {
            Enqueue(action, false);
        }

        private static void Enqueue(Action action, bool system)
        {
            lock (gate)
            {
                queue.Enqueue((action, system));
                Monitor.PulseAll(gate);
            }
        }

        private static void EnsureThread()
        {
            lock (gate)
            {
                if (uiThread == null)
                {
                    uiThread = new Thread(Loop) { IsBackground = true, Name = "main" };
                    uiThread.Start();
                }
            }
        }

        // The looper: one message at a time; an exception escaping the app's code is a crash.
        private static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new UiContext());
            while (true)
            {
                (Action Action, bool System) work;
                lock (gate)
                {
                    while (queue.Count == 0)
                    {
                        Monitor.Wait(gate);
                    }
                    work = queue.Dequeue();
                    busy = true;
                }
                try
                {
                    if (Crash == null || work.System)
                    {
                        work.Action();
                    }
                }
                catch (Exception e)
                {
                    Die(e);
                }
                finally
                {
                    lock (gate)
                    {
                        busy = false;
                        lastWork = DateTime.UtcNow;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        // As on Android the process dies: its activities, dialogs and services are gone without callbacks.
        private static void Die(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Crash = e;
            Console.Error.WriteLine("FATAL EXCEPTION: main" + Environment.NewLine + e);
            WriteLog("E/AndroidRuntime: FATAL EXCEPTION: main " + e);
            KillProcess();
        }

        // The app's pending work goes (a new process starts empty); the device's own calls stay.
        private static void DropAppWork()
        {
            lock (gate)
            {
                var system = queue.Where(w => w.System).ToList();
                queue.Clear();
                system.ForEach(queue.Enqueue);
                traversalPending = false;
            }
        }

        // Runs f on the UI thread and gives back its result; an exception goes to the caller (it is the device's, not the app's).
        internal static T Call<T>(Func<T> f)
        {
            if (IsUiThread)
            {
                return f();
            }
            if (uiThread == null)
            {
                throw new InvalidOperationException("The device has no app running: call Device.Start first.");
            }
            T result = default;
            ExceptionDispatchInfo error = null;
            using var done = new ManualResetEventSlim();
            Enqueue(() =>
            {
                try
                {
                    result = f();
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
                finally
                {
                    done.Set();
                }
            }, true);
            if (!done.Wait(MaxWait))
            {
                throw new TimeoutException("The UI thread has been busy for " + MaxWait + ".");
            }
            error?.Throw();
            return result;
        }

        /// <summary>Waits until the UI thread has been quiet for QuietTime with no HTTP request under way (at most MaxWait), or the app crashes.</summary>
        public static void WaitIdle()
        {
            DateTime deadline = DateTime.UtcNow + MaxWait;
            lock (gate)
            {
                while (Crash == null && DateTime.UtcNow < deadline)
                {
                    DateTime now = DateTime.UtcNow;
                    if (queue.Count == 0 && !busy && now - lastWork >= QuietTime && !http.Busy(now))
                    {
                        return;
                    }
                    Monitor.Wait(gate, 50);
                }
            }
        }

        /// <summary>Waits until the condition (checked on the UI thread) holds; false after the timeout. A crash throws.</summary>
        public static bool WaitFor(Func<bool> condition, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (true)
            {
                EnsureAlive();
                if (Call(condition))
                {
                    return true;
                }
                if (DateTime.UtcNow >= deadline)
                {
                    return false;
                }
                Thread.Sleep(50);
            }
        }

        private static void EnsureAlive()
        {
            if (Crash != null)
            {
                throw new InvalidOperationException("The app has crashed (Device.Crash); Device.Start starts it again.", Crash);
            }
            if (uiThread == null)
            {
                throw new InvalidOperationException("The device has no app running: call Device.Start first.");
            }
        }

        // A layout pass is due: one traversal message, however many views asked.
        internal static void RequestTraversal()
        {
            lock (gate)
            {
                if (uiThread == null)
                {
                    return;
                }
                if (traversing)
                {
                    traverseAgain = true;
                    return;
                }
                if (!traversalPending)
                {
                    traversalPending = true;
                    queue.Enqueue((Traverse, false));
                    Monitor.PulseAll(gate);
                }
            }
        }

        // Lays out every shown window's views that are not gone: lists ask their adapters, pagers make pages, spinners tell a new selection.
        private static void Traverse()
        {
            lock (gate)
            {
                traversalPending = false;
                traversing = true;
            }
            try
            {
                for (int pass = 0; pass < 10; pass++)
                {
                    lock (gate)
                    {
                        traverseAgain = false;
                    }
                    foreach (View root in Roots().ToList())
                    {
                        Walk(root);
                    }
                    lock (gate)
                    {
                        if (!traverseAgain)
                        {
                            break;
                        }
                    }
                }
            }
            finally
            {
                lock (gate)
                {
                    traversing = false;
                }
            }
        }

        private static void Walk(View view)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                return;
            }
            view.Layout();
            if (view is ViewGroup group)
            {
                foreach (View child in group.Children.ToList())
                {
                    Walk(child);
                }
            }
        }

        // Before the device reads the screen, a due layout runs; if the app's code fails in it, that is a crash.
        private static void LayoutNow()
        {
            if (!traversalPending || Crash != null)
            {
                return;
            }
            try
            {
                Traverse();
            }
            catch (Exception e)
            {
                Die(e);
                EnsureAlive();
            }
        }

        private sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state)
            {
                Device.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                Call(() =>
                {
                    d(state);
                    return 0;
                });
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        // Counts HTTP requests under way (HttpClient's diagnostic events); one running for long is a long poll and does not count.
        private sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            private static readonly TimeSpan longPoll = TimeSpan.FromSeconds(10);
            private readonly Dictionary<object, DateTime> inFlight = new Dictionary<object, DateTime>();

            internal HttpWatch()
            {
                DiagnosticListener.AllListeners.Subscribe(this);
            }

            internal bool Busy(DateTime now)
            {
                lock (inFlight)
                {
                    return inFlight.Values.Any(start => now - start < longPoll);
                }
            }

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
                }
            }

            public void OnNext(KeyValuePair<string, object> value)
            {
                object id = value.Value?.GetType().GetProperty("LoggingRequestId")?.GetValue(value.Value);
                if (id == null)
                {
                    return;
                }
                lock (inFlight)
                {
                    if (value.Key == "System.Net.Http.Request")
                    {
                        inFlight[id] = DateTime.UtcNow;
                    }
                    else
                    {
                        inFlight.Remove(id);
                    }
                }
                lock (gate)
                {
                    lastWork = DateTime.UtcNow;
                    Monitor.PulseAll(gate);
                }
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
