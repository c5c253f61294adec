// Stand-in for the Android platform: java.lang types the app names (String, ICharSequence, StringBuffer, Class, RuntimeException).
using System.Reflection;
using System.Text;

namespace Java.Lang
{
    public interface ICharSequence
    {
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }

    public sealed class StringBuffer : Object
    {
        private readonly StringBuilder text = new StringBuilder();

        public StringBuffer Append(string value)
        {
            text.Append(value);
            return this;
        }

        public override string ToString()
        {
            return text.ToString();
        }
    }

    // A class of the Java side; here the Java side of a stand-in is the C# type itself.
    public sealed class Class : Object
    {
        private readonly System.Type type;

        internal Class(System.Type type)
        {
            this.type = type;
        }

        public Reflect.Field GetDeclaredField(string name)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            return field != null ? new Reflect.Field(field) : throw new RuntimeException("java.lang.NoSuchFieldException: " + name);
        }
    }

    public class RuntimeException : System.Exception
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }
}
