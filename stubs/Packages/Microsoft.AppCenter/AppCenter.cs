// Stand-in for Microsoft.AppCenter: the SDK's start and user settings. Off a phone there is no
// App Center to send telemetry to, so the settings go nowhere.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static AppCenter()
        {
            Android.Host.Device.NewProcess += () => Configured = false;
        }

        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }

        public static void SetUserId(string userId)
        {
        }

        public static void SetCustomProperties(CustomProperties customProperties)
        {
        }
    }

    public class CustomProperties
    {
        public CustomProperties Set(string key, string value)
        {
            return this;
        }
    }
}
