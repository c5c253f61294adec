/*
 * A broadcast receiver that turns an intent carrying an XML-serialized LocalNotification into a
 * posted system notification. It also builds the intent that opens the app when that notification
 * is tapped. OnReceive reads the XML from the LocalNotification extra, deserializes it and passes
 * its fields to Show. Show builds the notification, creates a channel on API level 26 and above,
 * and wraps GetLauncherActivity's intent in a PendingIntent keyed by the notification id.
 * GetLauncherActivity targets MainActivity with the notification data as extras. When
 * fromBackground is set, it first loads the saved user from SQLite, applies that user's language,
 * or targets PrijavaActivity if no user is saved.
 */
using System.IO;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Util;
using Newtonsoft.Json;
using SISMobileAndroid.Activities.Main;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Request;

namespace SISMobileAndroid.Helpers
{
    [BroadcastReceiver(Enabled = true, Label = "Local Notifications Plugin Broadcast Receiver")]
    public class ScheduledAlarmHandler : BroadcastReceiver
    {
        public const string LocalNotificationKey = "LocalNotification";
        string _packageName => global::Android.App.Application.Context.PackageName;
        /// <summary>
        /// This property has an expression body, so each use fetches the service again from the
        /// application context.
        /// </summary>
        NotificationManager _manager => (NotificationManager)global::Android.App.Application.Context.GetSystemService(global::Android.Content.Context.NotificationService);
        /// <summary>
        /// 0 means unset, in which case Show falls back to Resource.Drawable.icon.
        /// </summary>
        public static int NotificationIconId { get; set; }

        public override void OnReceive(Context context, Intent intent)
        {
            // The intent must carry this extra. A missing extra gives null, and StringReader
            // rejects null with an ArgumentNullException.
            var notificationString = intent.GetStringExtra(LocalNotificationKey);
            var notification = DeserializeNotification(notificationString);

            Show(notification.Title, notification.Body, notification.Id, notification.Uloga, notification.Korisnik, notification.Fragment, notification.FromBackground, notification.Token);
        }

        LocalNotification DeserializeNotification(string notificationString)
        {
            // The string must be XML that XmlSerializer can map onto LocalNotification.
            var xmlSerializer = new XmlSerializer(typeof(LocalNotification));

            using (var reader = new StringReader(notificationString))
            {
                return (LocalNotification)xmlSerializer.Deserialize(reader);
            }


        }

        public void Show(string title, string body, int id, string uloga, string korisnik, string fragment, bool fromBackground, string token)
        {
            var builder = new Notification.Builder(global::Android.App.Application.Context)
                .SetContentTitle(title)
                .SetContentText(body)
                .SetAutoCancel(false);

            if (NotificationIconId != 0)
                builder.SetSmallIcon(NotificationIconId);
            else
            {
                builder.SetSmallIcon(Resource.Drawable.icon);
            }

            // From API 26, a notification is shown only on a channel. Re-creating the channel on
            // each call reuses the same id rather than adding a second channel.
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                var notificationChannel = new NotificationChannel(_packageName + ".general", "General", NotificationImportance.Default);
                _manager.CreateNotificationChannel(notificationChannel);
                builder.SetChannelId(_packageName + ".general");
            }

            var launchIntent = GetLauncherActivity(id, uloga, korisnik, fragment, fromBackground, token);
            // Android honors ClearTask only together with NewTask. Together they clear any
            // existing task for the target activity before it starts.
            launchIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            var stackBuilder = global::Android.Support.V4.App.TaskStackBuilder.Create(global::Android.App.Application.Context);
            stackBuilder.AddNextIntent(launchIntent);
            // Using the notification id as the request code gives one PendingIntent per id.
            // UpdateCurrent replaces the extras of an existing one with that id, so a repeated id
            // carries the newest data.
            var pendingIntent = stackBuilder.GetPendingIntent(id, (int)PendingIntentFlags.UpdateCurrent);
            builder.SetContentIntent(pendingIntent);
            // Posting with an id already shown replaces that notification instead of adding
            // another.
            _manager.Notify(id, builder.Build());
        }

        public static Intent GetLauncherActivity(int notifId, string uloga, string korisnik, string fragment, bool fromBackground, string token)
        {
            // Each argument is logged under the "SIGNALR" tag before the intent is built.
            Android.Util.Log.Debug("SIGNALR", "Otvori notifikaciju");
            Android.Util.Log.Debug("SIGNALR", "Uloga" + uloga);
            Android.Util.Log.Debug("SIGNALR", "korisnik" + korisnik);
            Android.Util.Log.Debug("SIGNALR", "fragment" + fragment);
            Android.Util.Log.Debug("SIGNALR", "fromBackground" + fromBackground.ToString());

            if (fromBackground)
            {
                SQLiteConfig config = new SQLiteConfig();
                var korisnikAuth = config.GetKorisnikAuth();
                // The connection is closed right after the single read it is needed for.
                config.connection.Close();

                if(korisnikAuth  != null)
                {
                    // Each case sets the Java default locale, updates the app's resource
                    // configuration and sets .NET's default thread culture. Android strings and
                    // .NET formatting then both follow the chosen language.
                    switch (korisnikAuth.Vlasnik.Jezik) // 0 je bosanski, 1 hrvatski, 2 srpski
                    {
                        case 0:
                            Java.Util.Locale.Default = new Locale("bs", "BA");
                            Android.App.Application.Context.Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Android.App.Application.Context.Resources.UpdateConfiguration(Android.App.Application.Context.Resources.Configuration, Android.App.Application.Context.Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("bs-Latn-BA");
                            break;
                        case 1:
                            Java.Util.Locale.Default = new Locale("hr", "BA");
                            Android.App.Application.Context.Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Android.App.Application.Context.Resources.UpdateConfiguration(Android.App.Application.Context.Resources.Configuration, Android.App.Application.Context.Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("hr-BA");
                            break;
                        case 2:
                            Java.Util.Locale.Default = new Locale("sr", "BA");
                            Android.App.Application.Context.Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Android.App.Application.Context.Resources.UpdateConfiguration(Android.App.Application.Context.Resources.Configuration, Android.App.Application.Context.Resources.DisplayMetrics);
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("sr-Cyrl-BA");
                            break;
                        default:
                            // bosanski jezik se koristi ukoliko se za korisnika ne zna jezik 
                            Java.Util.Locale.Default = new Locale("bs", "BA");
                            Android.App.Application.Context.Resources.Configuration.Locale = Java.Util.Locale.Default;
                            Android.App.Application.Context.Resources.UpdateConfiguration(Android.App.Application.Context.Resources.Configuration, Android.App.Application.Context.Resources.DisplayMetrics);
                            // Android gets the same locale as case 0 here, but the .NET culture is
                            // "bs-BA" rather than "bs-Latn-BA".
                            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("bs-BA");
                            break;
                    }

                    var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
                    // The id is stored as JSON text, e.g. 42 becomes the string "42". The reader
                    // must therefore parse a string extra rather than call GetIntExtra.
                    intent.PutExtra("id", Newtonsoft.Json.JsonConvert.SerializeObject(notifId));
                    intent.PutExtra("uloga", uloga);
                    intent.PutExtra("korisnik", korisnik);
                    intent.PutExtra("fragment", fragment);
                    intent.PutExtra("token", token);
                    return intent;
                }
                else
                {
                    // With no saved user, the intent opens PrijavaActivity and carries none of the
                    // notification extras.
                    return new Intent(Application.Context, typeof(Activities.Prijava.PrijavaActivity));
                }
            }
            else
            {
                // Without fromBackground, the saved-user lookup and the locale change are skipped,
                // and MainActivity gets the same extras as in the branch above.
                var intent = new Intent(Android.App.Application.Context, typeof(MainActivity));
                intent.PutExtra("id", Newtonsoft.Json.JsonConvert.SerializeObject(notifId));
                intent.PutExtra("uloga", uloga);
                intent.PutExtra("korisnik", korisnik);
                intent.PutExtra("fragment", fragment);
                intent.PutExtra("token", token);
                return intent;
            }
            
        }
    }
}
