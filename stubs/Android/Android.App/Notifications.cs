// Stand-in for the Android platform: notifications, pending intents and alarms, kept by the device.
using System;
using Android.Content;
using Android.Host;

namespace Android.App
{
    public enum NotificationImportance
    {
        Default = 3
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728
    }

    public enum AlarmType
    {
        RtcWakeup = 0
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title { get; private set; }
        internal string Text { get; private set; }
        internal string ChannelId { get; private set; }
        internal bool AutoCancel { get; private set; }
        internal PendingIntent ContentIntent { get; private set; }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title)
            {
                notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.Text = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                notification.AutoCancel = autoCancel;
                return this;
            }

            /// <summary>
            /// The icon is dropped here, while Android rejects a notification with no valid small
            /// icon when it is posted.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                notification.ChannelId = channelId;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build()
            {
                return notification;
            }
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// Only the id is kept; the name and importance that Android shows and applies to the
        /// channel are ignored.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        internal string Id { get; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            Device.CreateChannel(channel.Id);
        }

        public void Notify(int id, Notification notification)
        {
            Device.Notify(id, notification);
        }

        public void Cancel(int id)
        {
            Device.CancelNotification(id);
        }
    }

    // What to start (activities) or whom to tell (a broadcast) later; two are the same when kind, request code and target match.
    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(bool broadcast, int requestCode, Intent[] intents)
        {
            Broadcast = broadcast;
            RequestCode = requestCode;
            Intents = intents;
        }

        internal bool Broadcast { get; }
        internal int RequestCode { get; }
        internal Intent[] Intents { get; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            // The flags and the context are ignored, and every call makes a new object, while
            // Android hands back the existing matching one and, with UpdateCurrent, replaces its
            // extras.
            return new PendingIntent(true, requestCode, new[] { intent });
        }

        internal static PendingIntent GetActivities(int requestCode, Intent[] intents)
        {
            return new PendingIntent(false, requestCode, intents);
        }

        internal bool Matches(PendingIntent other)
        {
            return other.Broadcast == Broadcast && other.RequestCode == RequestCode && other.Intents[^1].FilterEquals(Intents[^1]);
        }

        internal void Send()
        {
            if (Broadcast)
            {
                Device.Broadcast(Intents[0]);
            }
            else
            {
                foreach (Intent intent in Intents)
                {
                    Device.Launch(intent);
                }
            }
        }
    }

    public class AlarmManager : Java.Lang.Object
    {
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            Device.SetAlarm(DateTimeOffset.FromUnixTimeMilliseconds(triggerAtMillis), operation);
        }

        public void Cancel(PendingIntent operation)
        {
            Device.CancelAlarm(operation);
        }
    }
}
