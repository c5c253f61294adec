// Stand-in for Microsoft.AppCenter.Push: a push that reaches the device (Device.PushReceived)
// raises PushNotificationReceived.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Push
{
    public class Push
    {
        static Push()
        {
            // Every push raises the event with its title and message filled in. The real SDK
            // raises it only after AppCenter.Start has enabled Push.
            Android.Host.Device.PushReceived += (customData, title, message) =>
                PushNotificationReceived?.Invoke(null, new PushNotificationReceivedEventArgs { Title = title, Message = message, CustomData = customData });
            Android.Host.Device.NewProcess += () => PushNotificationReceived = null;
        }

        public static event EventHandler<PushNotificationReceivedEventArgs> PushNotificationReceived;
    }

    public class PushNotificationReceivedEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public IDictionary<string, string> CustomData { get; set; }
    }
}
