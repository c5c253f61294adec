// Stand-in for the Android platform: java.lang.reflect.Field over the stand-in's own fields.
using System.Reflection;

namespace Java.Lang.Reflect
{
    public sealed class Field : Object
    {
        private readonly FieldInfo field;

        internal Field(FieldInfo field)
        {
            this.field = field;
        }

        public bool Accessible { get; set; }

        public void SetBoolean(Object obj, bool value)
        {
            if (!Accessible && !field.IsPublic)
            {
                // Java throws the checked IllegalAccessException itself, not a RuntimeException
                // naming it.
                throw new RuntimeException("java.lang.IllegalAccessException: " + field.Name);
            }
            field.SetValue(obj, value);
        }
    }
}
