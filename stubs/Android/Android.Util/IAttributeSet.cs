// Stand-in for the Android platform: the attributes of a layout element, as name and value.
namespace Android.Util
{
    public partial interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
    }
}
