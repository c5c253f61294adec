// Stand-in for the Android platform: the connectivity service, read from the device's network switch.
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        public NetworkInfo ActiveNetworkInfo
        {
            get { return Android.Host.Device.Online ? new NetworkInfo() : null; }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnectedOrConnecting
        {
            get { return Android.Host.Device.Online; }
        }
    }
}
