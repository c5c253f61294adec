// Stand-in for the Android platform: a drawable defined in XML (a shape, a selector); nothing is drawn, so it only knows its resource.
namespace Android.Graphics.Drawables
{
    internal sealed class XmlDrawable : Drawable
    {
        internal XmlDrawable(int resource)
        {
            Resource = resource;
        }

        internal int Resource { get; }
    }
}
