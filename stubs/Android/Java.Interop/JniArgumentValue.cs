// Stand-in for Java.Interop: one argument of a JNI call (a boolean, an int or an object handle).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Java.Side;

namespace Java.Interop
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] private readonly bool z;
        [FieldOffset(0)] private readonly int i;
        [FieldOffset(0)] private readonly IntPtr l;

        public JniArgumentValue(bool value) : this()
        {
            z = value;
        }

        public JniArgumentValue(int value) : this()
        {
            i = value;
        }

        public JniArgumentValue(IntPtr value) : this()
        {
            l = value;
        }

        // Reads the arguments a JNI signature such as "(ZLandroid/content/Context;)V" names; a handle becomes the Java-side object it refers to.
        internal static unsafe object[] Read(string signature, JniArgumentValue* values)
        {
            var args = new List<object>();
            for (int k = 1; signature[k] != ')'; k++)
            {
                JniArgumentValue value = values[args.Count];
                switch (signature[k])
                {
                    case 'Z':
                        args.Add(value.z);
                        break;
                    case 'I':
                        args.Add(value.i);
                        break;
                    case 'L':
                        args.Add(JavaVm.Deref(value.l));
                        k = signature.IndexOf(';', k);
                        break;
                    default:
                        throw new NotSupportedException("JNI type '" + signature[k] + "' in " + signature);
                }
            }
            return args.ToArray();
        }
    }
}
