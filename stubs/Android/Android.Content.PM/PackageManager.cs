// Stand-in for the Android platform: Android.Content.PM (the installed package as its manifest describes it).
namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public sealed class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = Android.Host.AppResources.Manifest;
            // An unknown package throws Java.Lang.RuntimeException here, unlike Android, which
            // throws PackageManager.NameNotFoundException.
            return packageName == manifest.Package ? new PackageInfo { VersionName = manifest.VersionName } : throw new Java.Lang.RuntimeException("NameNotFoundException: " + packageName);
        }
    }

    public sealed class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
    }
}
