// Stand-in: the JNI layer of Mono.Android and Java.Interop that the binding calls (Android.Runtime, Java.Lang.Object,
// Java.Interop), working on the handles of the in-process VM of JavaVM.cs.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using AndroidStandIn;
using Java.Interop;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string? Signature { get; }
        public string? Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>Names the app's Resource class; the device reads resource names through it.</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] readonly bool z;
        [FieldOffset(0)] readonly int i;
        [FieldOffset(0)] readonly IntPtr l;
        public JValue(bool value) : this() { z = value; }
        public JValue(int value) : this() { i = value; }
        public JValue(IntPtr value) : this() { l = value; }
        internal (bool, int, IntPtr) Slot => (z, i, l);
    }

    /// <summary>
    /// CreateDelegate returns the handler unchanged, unlike Mono.Android, which wraps it so that a
    /// managed exception is caught and raised in Java; here the exception reaches the calling code
    /// directly.
    /// </summary>
    public static class JNINativeWrapper
    {
        /// <summary>The delegate that Java's native method calls; here the handler itself.</summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string? text) => JavaVM.NewRef(text);

        public static string? GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var s = (string?)JavaVM.Deref(value);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                JavaVM.DeleteRef(value);
            return s;
        }

        public static void DeleteLocalRef(IntPtr handle) => JavaVM.DeleteRef(handle);
        public static void DeleteGlobalRef(IntPtr handle) => JavaVM.DeleteRef(handle);
        public static IntPtr NewGlobalRef(IntPtr handle) => JavaVM.NewRef(JavaVM.Deref(handle));

        public static IntPtr ToLocalJniHandle(IJavaObject? value) =>
            value == null ? IntPtr.Zero : JavaVM.NewRef(JavaVM.Deref(value.Handle));

        public static IntPtr GetObjectClass(IntPtr jobject) => JavaVM.NewRef(JavaVM.ClassOf(JavaVM.Deref(jobject)!));

        /// <summary>
        /// A zero object handle gives false here, unlike JNI, where a null object is an instance of
        /// every class and IsInstanceOf returns true.
        /// </summary>
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) =>
            JavaVM.Deref(obj) is { } o && JavaVM.IsInstanceOf(o, (JavaClass)JavaVM.Deref(clazz)!);

        public static string GetClassNameFromInstance(IntPtr jobject) =>
            JavaVM.ClassOf(JavaVM.Deref(jobject)!).Name.Replace('/', '.');

        /// <summary>
        /// Neither the class nor the method name is checked here: JNI throws NoSuchMethodError at
        /// lookup for an unknown method, while this stub fails only when the method is called.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) =>
            JavaVM.NewRef(new JavaMethodId(name, signature));

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => CallVoid(jobject, jmethod, _ => default);

        public static unsafe void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            var args = parms;
            CallVoid(jobject, jmethod, n => args[n].Slot);
        }

        static void CallVoid(IntPtr jobject, IntPtr jmethod, Func<int, (bool, int, IntPtr)> slot)
        {
            var m = (JavaMethodId)JavaVM.Deref(jmethod)!;
            JavaVM.Call(JavaVM.Deref(jobject)!, m.Name, m.Signature, JavaVM.Decode(m.Signature, slot), true);
        }

        /// <summary>Allocates the Java object of a class; FinishCreateInstance runs its constructor.</summary>
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] constructorParameters) =>
            JavaVM.NewRef(JavaVM.Allocate(jniClassName));

        public static void FinishCreateInstance(IntPtr instance, string signature, params JValue[] constructorParameters) =>
            JavaVM.Construct(JavaVM.Deref(instance)!, signature, JavaVM.Decode(signature, n => constructorParameters[n].Slot));
    }

    /// <summary>The member cache of a bound Java type.</summary>
    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
        JniObjectReference PeerReference { get; }
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ExportAttribute : Attribute
    {
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] readonly bool z;
        [FieldOffset(0)] readonly int i;
        [FieldOffset(0)] readonly IntPtr l;
        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(IntPtr value) : this() { l = value; }
        internal (bool, int, IntPtr) Slot => (z, i, l);
    }

    public class JniType
    {
        readonly string name;
        IntPtr handle;
        internal JniType(string name) { this.name = name; }
        /// <summary>A global reference to the Java class.</summary>
        public JniObjectReference PeerReference =>
            new JniObjectReference(handle != IntPtr.Zero ? handle : handle = JavaVM.NewRef(JavaVM.FindClass(name)));
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;
            internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(JavaVM.NewRef(JavaVM.Allocate(members.JniPeerTypeName)));

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var args = parameters;
                JavaVM.Construct(JavaVM.Deref(self.PeerReference.Handle)!, constructorSignature, JavaVM.Decode(constructorSignature, n => args[n].Slot));
            }

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                Invoke(encodedMember, self, parameters);

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                new JniObjectReference(JavaVM.NewRef(Invoke(encodedMember, self, parameters)));

            /// <summary>
            /// "name.(sig)ret" on the peer's Java object: a virtual call when the peer is of the bound type itself,
            /// else a non-virtual call to the bound Java class, so an override that calls base does not loop.
            /// </summary>
            unsafe object? Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                var dot = encodedMember.IndexOf('.');
                string name = encodedMember.Substring(0, dot), signature = encodedMember.Substring(dot + 1);
                var args = parameters;
                return JavaVM.Call(JavaVM.Deref(self.PeerReference.Handle)!, name, signature,
                    JavaVM.Decode(signature, n => args[n].Slot), self.GetType() == members.ManagedPeerType);
            }
        }
    }
}

namespace Java.Lang
{
    /// <summary>The managed peer of a Java object.</summary>
    public class Object : Android.Runtime.IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new Android.Runtime.XAPeerMembers("java/lang/Object", typeof(Object));

        /// <summary>A managed object made here gets its Java object (its callable wrapper) at once.</summary>
        public Object() { Handle = JavaVM.NewRef(this); }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        protected virtual global::System.Type ThresholdType => typeof(Object);

        /// <summary>Binds this peer to the Java object of the handle; a borrowed handle is copied first.</summary>
        protected void SetHandle(IntPtr value, Android.Runtime.JniHandleOwnership transfer)
        {
            Handle = transfer == Android.Runtime.JniHandleOwnership.DoNotTransfer ? JavaVM.NewRef(JavaVM.Deref(value)) : value;
            JavaVM.Bind(Handle, this);
        }

        public static T? GetObject<T>(IntPtr jnienv, IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class =>
            GetObject<T>(handle, transfer);

        /// <summary>The existing managed peer of the Java object, or a new one: the invoker of an interface, or the class's wrapping constructor.</summary>
        public static T? GetObject<T>(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) where T : class
        {
            if (handle == IntPtr.Zero)
                return null;
            var peer = JavaVM.PeerOf(JavaVM.Deref(handle)!);
            if (peer == null)
            {
                // This stub wraps the object with T itself, or with the invoker named on interface
                // T, while Mono.Android picks the managed type from the Java object's runtime
                // class.
                var type = typeof(T).IsInterface ? JavaVM.InvokerOf(typeof(T)) : typeof(T);
                var wrap = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) })!;
                peer = (Object)JavaVM.Invoke(wrap, null, new object[] { handle, Android.Runtime.JniHandleOwnership.DoNotTransfer })!;
            }
            if (transfer != Android.Runtime.JniHandleOwnership.DoNotTransfer)
                JavaVM.DeleteRef(handle);
            return (T)(object)peer;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (Handle != IntPtr.Zero)
                JavaVM.DeleteRef(Handle);
            Handle = IntPtr.Zero;
        }
    }
}
