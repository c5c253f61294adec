// Stand-in for the Android platform: java.net (PrijavaActivity imports the namespace and takes nothing from it).
namespace Java.Net
{
    public sealed class URL : Java.Lang.Object
    {
    }
}
