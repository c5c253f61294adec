// Stand-in for Java.Interop: the conversions Xamarin gives Java.Lang.Object (a C# value put into a Java slot such as View.Tag) and its Class.
using System;

namespace Java.Lang
{
    public partial class Object
    {
        public Class Class
        {
            get { return new Class(GetType()); }
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new String(value);
        }

        public static implicit operator Object(int value)
        {
            return new Boxed(value);
        }

        public static explicit operator string(Object value)
        {
            return value?.ToString();
        }

        public static explicit operator int(Object value)
        {
            return value is Boxed boxed ? Convert.ToInt32(boxed.Value) : throw new InvalidCastException("ClassCastException: " + (value?.GetType().Name ?? "null") + " cannot be cast to java.lang.Integer");
        }

        // Wraps a C# value as a Java object, as Xamarin's JavaConvert does.
        internal static Object Wrap(object value)
        {
            return value as Object ?? (value is string text ? new String(text) : value == null ? null : new Boxed(value));
        }

        private sealed class Boxed : Object
        {
            internal readonly object Value;

            internal Boxed(object value)
            {
                Value = value;
            }

            public override string ToString()
            {
                return Value.ToString();
            }
        }
    }
}
