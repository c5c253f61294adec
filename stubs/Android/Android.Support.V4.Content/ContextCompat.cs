// Stand-in for the Android Support library: ContextCompat (drawables; permissions the manifest declares, granted at install).
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Drawable GetDrawable(Context context, int id)
        {
            return context.GetDrawable(id);
        }

        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return AppResources.Manifest.Permissions.Contains(permission) ? Permission.Granted : Permission.Denied;
        }
    }
}
