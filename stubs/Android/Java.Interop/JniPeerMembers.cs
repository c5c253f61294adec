// Stand-in for Java.Interop: a bound class's member table, which dispatches calls by JNI class name and member id to the Java side.
using System;
using Java.Side;

namespace Java.Interop
{
    /// <summary>
    /// Only InstanceMethods and StaticFields are offered, whereas the Java.Interop class also has
    /// InstanceFields and StaticMethods.
    /// </summary>
    public class JniPeerMembers
    {
        private JniType jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => jniPeerType ??= new JniType(JniPeerTypeName);
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticFields StaticFields { get; }
    }

    public sealed class JniType
    {
        public JniType(string classname)
        {
            PeerReference = new JniObjectReference(JavaVm.Ref(JavaVm.FindClass(classname)));
        }

        public JniObjectReference PeerReference { get; }
    }

    /// <summary>
    /// Carries only a handle, whereas the Java.Interop struct also records the kind of reference
    /// (local, global or weak global).
    /// </summary>
    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    public sealed class JniInstanceMethods
    {
        private readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        // The Java side builds the whole object here (allocation and constructor body), so FinishCreateInstance has nothing left to run.
        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVm.Ref(JavaVm.New(members.JniPeerTypeName, JniArgumentValue.Read(constructorSignature, parameters))));
        }

        public unsafe void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters)
        {
        }

        public unsafe void InvokeNonvirtualVoidMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            Invoke(encodedMember, self, parameters);
        }

        public unsafe bool InvokeNonvirtualBooleanMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return (bool)Invoke(encodedMember, self, parameters);
        }

        public unsafe int InvokeNonvirtualInt32Method(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return (int)Invoke(encodedMember, self, parameters);
        }

        public unsafe float InvokeNonvirtualSingleMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return (float)Invoke(encodedMember, self, parameters);
        }

        public unsafe JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVm.Ref(Invoke(encodedMember, self, parameters)));
        }

        // encodedMember is "name.signature", e.g. "setCloseOnClick.(Z)V".
        private unsafe object Invoke(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            int dot = encodedMember.IndexOf('.');
            object[] args = JniArgumentValue.Read(encodedMember.Substring(dot + 1), parameters);
            return JavaVm.Call(members.JniPeerTypeName, JavaVm.Deref(self.Handle), encodedMember.Substring(0, dot), args);
        }
    }

    public sealed class JniStaticFields
    {
        private readonly JniPeerMembers members;

        internal JniStaticFields(JniPeerMembers members)
        {
            this.members = members;
        }

        // encodedMember is "NAME.type", e.g. "EXPANDED.Lcom/brirobex/omfm/utils/OneMoreFabUtils$Direction;".
        public JniObjectReference GetObjectValue(string encodedMember)
        {
            string name = encodedMember.Substring(0, encodedMember.IndexOf('.'));
            return new JniObjectReference(JavaVm.Ref(JavaVm.GetStatic(members.JniPeerTypeName, name)));
        }
    }
}
