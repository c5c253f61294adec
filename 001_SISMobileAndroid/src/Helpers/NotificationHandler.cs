using System;
using System.IO;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using SISMobileAndroid.Models.Request;

namespace SISMobileAndroid.Helpers
{
    /// <summary>
    /// Schedules a local notification: an alarm at notifyTime hands it, serialized as XML, to
    /// ScheduledAlarmHandler, which posts it. The id is the alarm's request code and the
    /// notification's id.
    /// </summary>
    public class NotificationHandler
    {
        public void Show(string title, string body, int id, DateTime notifyTime, int iconId, string uloga, string korisnik, string fragment, bool fromBackground, string token)
        {
            var notifikacija = new LocalNotification
            {
                Title = title,
                Body = body,
                Id = id,
                NotifyTime = notifyTime,
                IconId = iconId,
                Uloga = uloga,
                Korisnik = korisnik,
                Fragment = fragment,
                FromBackground = fromBackground,
                Token = token
            };
            var xml = new StringWriter();
            new XmlSerializer(typeof(LocalNotification)).Serialize(xml, notifikacija);

            var intent = new Intent(Application.Context, typeof(ScheduledAlarmHandler));
            intent.PutExtra(ScheduledAlarmHandler.LocalNotificationKey, xml.ToString());
            var pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent);
            Alarmi().Set(AlarmType.RtcWakeup, new DateTimeOffset(notifyTime).ToUnixTimeMilliseconds(), pendingIntent);
        }

        /// <summary>
        /// Cancels the alarm with this id and removes its notification if already shown.
        /// </summary>
        public void Cancel(int id)
        {
            var intent = new Intent(Application.Context, typeof(ScheduledAlarmHandler));
            Alarmi().Cancel(PendingIntent.GetBroadcast(Application.Context, id, intent, PendingIntentFlags.UpdateCurrent));
            ((NotificationManager)Application.Context.GetSystemService(Context.NotificationService)).Cancel(id);
        }

        static AlarmManager Alarmi()
        {
            return (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
        }
    }
}
