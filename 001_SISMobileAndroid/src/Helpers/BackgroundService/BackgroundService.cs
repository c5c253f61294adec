/*
 * An Android service that keeps a SignalR connection alive and turns hub messages into
 * notifications. OnCreate reads the stored token from SQLite once and builds a connection object.
 * The first OnStartCommand starts a timer that fires at once and then every 900000 ms. Each tick
 * calls ConnectToSignalR without awaiting it. ConnectToSignalR reconnects only when a token exists
 * and the connection is not Connected. It replaces the connection object and registers handlers
 * for "receiveMessage" and "receiveChatMessage" on the new one. OnDestroy disposes the timer and
 * stops the connection.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Microsoft.AspNetCore.SignalR.Client;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Request.SignalR;
using SISMobileAndroid.Models.Response.SistemPoruka;

namespace SISMobileAndroid.Helpers.BackgroundService
{
    [Service]
    public class BackgroundService : Android.App.Service
    {
        private System.Threading.Timer timer;
        static readonly string TAG = "X:" + typeof(BackgroundService).Name;

        /// <summary>
        /// The timer period in milliseconds: 900000 / 60000 = 15 minutes.
        /// </summary>
        static readonly int TimerWait = 900000;
        DateTime startTime;
        bool isStarted;

        SISMobileAndroid.Models.SQLite.TokenString token;

        SISMobileAndroid.SignalR.SignalRConnection signalRConnection;

        public override void OnCreate()
        {

            SQLiteConfig config = new SQLiteConfig();
            token = config.GetTokenString();

            // The connection object is built even when no token is stored. ConnectToSignalR reads
            // its State only when a token exists.
            signalRConnection = new SignalR.SignalRConnection(token?.Token);

            base.OnCreate();

        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Android.Util.Log.Debug("SIGNALR", "STARTO SAM PROCES");

            // Repeated start requests only log the running time, so one instance never creates a
            // second timer.
            if (isStarted)
            {
                TimeSpan runtime = DateTime.UtcNow.Subtract(startTime);
                Log.Debug("SIGNALR", string.Format("This service was already started, it's been running for {0:c}.", runtime));
            }
            else
            {
                startTime = DateTime.UtcNow;
                Log.Debug("SIGNALR", string.Format("Starting the service, at {0}.", startTime));
                // A due time of 0 fires the first callback immediately on a thread-pool thread.
                // startTime becomes the callback's state and appears in its log line.
                timer = new System.Threading.Timer(HandleTimerCallback, startTime, 0, TimerWait);
                isStarted = true;
            }

            // Sticky lets the system recreate the service after killing it. The new instance
            // starts with isStarted false, so it starts its own timer.
            return StartCommandResult.Sticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means clients can only start this service, not bind to it.
            return null;
        }

        public override void OnDestroy()
        {
            timer.Dispose();
            timer = null;
            isStarted = false;

            // StopAsync is not awaited, so the service is torn down without waiting for the
            // connection to close.
            signalRConnection.connection.StopAsync();

            base.OnDestroy();

        }

        private void HandleTimerCallback(object state)
        {
            // The task is discarded, so the log line below runs before the connection attempt
            // finishes, and exceptions from it are not observed here.
            _ = ConnectToSignalR();

            TimeSpan runtime = DateTime.UtcNow.Subtract(startTime);

            Log.Debug("SIGNALR", string.Format("This service has been running for {0:c} (since ${1}).", runtime, state));
        }

        public async Task ConnectToSignalR()
        {
            if (token == null)
            {
                Log.Debug("SIGNALR", "TOKEN JE NULL");
            }

            if (token != null && signalRConnection.connection.State != HubConnectionState.Connected)
            {
                // A fresh connection object replaces the old one. Handlers from earlier calls stay
                // on the old object, so they are registered again below.
                signalRConnection = new SignalR.SignalRConnection(token.Token);
                await signalRConnection.Connect();

                Log.Debug("SIGNALR", "SignalR status" + signalRConnection.connection.State.ToString());

                signalRConnection.connection.On<NotifikacijeModel>("receiveMessage", message =>
                {
                    // A null message, or one whose Poruka equals this exact text, raises no
                    // notification.
                    if (message != null && message.Poruka != "Dobili ste novu poruku")
                    {
                        Log.Debug("SIGNALR", "receiveMessage");

                        NotificationHandler notification = new NotificationHandler();
                        // Poruka serves as both title and body. The fragment is empty and
                        // fromBackground is true.
                        notification.Show(message.Poruka, message.Poruka, message.NotifikacijaId, DateTime.Now, Resource.Drawable.schoolicon, token.Uloga, token.KorisnikJson, "", true, token.Token);
                    }
                });

                signalRConnection.connection.On<PorukaListModelItem>("receiveChatMessage", message =>
                {
                    Log.Debug("SIGNALR", "receiveChatMessage");

                    NotificationHandler notification = new NotificationHandler();
                    // The sender's ImePrezime becomes the title and Sadrzaj the body, with
                    // fragment "novaporuka".
                    notification.Show(message.Korisnik.ImePrezime, message.Sadrzaj, message.Id, DateTime.Now, Resource.Drawable.schoolicon, token.Uloga, token.KorisnikJson, "novaporuka", true, token.Token);
                });
            }
        }

    }
}
