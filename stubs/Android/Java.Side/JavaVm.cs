// Stand-in for the Java VM: the Java-side classes by JNI name, and the handles (IntPtrs) that refer to Java-side objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Java.Side.Omfm;

namespace Java.Side
{
    public static class JavaVm
    {
        // A Java-side class is a C# type whose members carry the Java names: constructors, methods and public static fields.
        private static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            ["java/lang/Object"] = typeof(object),
            ["com/brirobex/omfm/utils/OneMoreFabUtils"] = typeof(OneMoreFabUtils),
            ["com/brirobex/omfm/utils/OneMoreFabValues"] = typeof(OneMoreFabValues),
            ["com/brirobex/omfm/utils/OneMoreFabUtils$Direction"] = typeof(OneMoreFabUtils.Direction),
        };

        private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        private static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);

        public static Type FindClass(string name)
        {
            return classes.TryGetValue(name, out Type type) ? type : throw new TypeLoadException("NoClassDefFoundError: " + name);
        }

        // One handle per Java-side object, kept for the process's life; null is IntPtr.Zero.
        public static IntPtr Ref(object target)
        {
            if (target == null)
            {
                return IntPtr.Zero;
            }
            lock (objects)
            {
                if (!handles.TryGetValue(target, out IntPtr handle))
                {
                    handle = new IntPtr(objects.Count + 1);
                    handles.Add(target, handle);
                    objects.Add(handle, target);
                }
                return handle;
            }
        }

        public static object Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            lock (objects)
            {
                return objects.TryGetValue(handle, out object target) ? target : throw new ArgumentException("Not a JNI handle: " + handle);
            }
        }

        public static object New(string className, object[] args)
        {
            return Activator.CreateInstance(FindClass(className), BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // A nonvirtual call: the method is looked up on the named class, by name and argument count.
        public static object Call(string className, object target, string name, object[] args)
        {
            if (target == null)
            {
                throw new NullReferenceException("NullPointerException: " + name + " on a null " + className);
            }
            MethodInfo method = FindClass(className).GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException("NoSuchMethodError: " + className + "." + name);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public static object GetStatic(string className, string name)
        {
            FieldInfo field = FindClass(className).GetField(name, BindingFlags.Public | BindingFlags.Static)
                ?? throw new MissingFieldException("NoSuchFieldError: " + className + "." + name);
            return field.GetValue(null);
        }
    }
}
