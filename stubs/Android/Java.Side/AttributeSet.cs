// Stand-in for the Java side of android.util.AttributeSet: name→value pairs, as a layout element gives them.
using Android.Util;

namespace Java.Side
{
    public class AttributeSet : Java.Lang.Object, IAttributeSet
    {
        private readonly (string Name, string Value)[] attributes;

        public AttributeSet(params (string Name, string Value)[] attributes)
        {
            this.attributes = attributes;
        }

        public int AttributeCount => attributes.Length;

        public string GetAttributeName(int index)
        {
            return attributes[index].Name;
        }

        public string GetAttributeValue(int index)
        {
            return attributes[index].Value;
        }
    }
}
