// Stand-in: the in-process "Java VM" behind the JNI stand-in (Android.Runtime, Java.Interop). Handles stand for
// Java objects: Java strings, objects of the Java library stand-in, and every Java.Lang.Object (a managed peer
// stands for its own Android callable wrapper). Java-side calls on a managed peer go through the Register
// connectors of the binding, as on Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace AndroidStandIn
{
    /// <summary>A Java class of the VM, known by its JNI name.</summary>
    public sealed class JavaClass
    {
        internal JavaClass(string name) { Name = name; }
        public string Name { get; }
        /// <summary>The Java library stand-in's type of that name, if there is one.</summary>
        internal Type? LibraryType => JavaVM.FindLibraryType(Name);
    }

    /// <summary>The Java object of an Android callable wrapper allocated before its managed peer exists.</summary>
    internal sealed class CallableWrapper
    {
        public CallableWrapper(string className) { ClassName = className; }
        public string ClassName { get; }
    }

    internal sealed record JavaMethodId(string Name, string Signature);

    public static class JavaVM
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static readonly ConditionalWeakTable<object, Java.Lang.Object> peers = new ConditionalWeakTable<object, Java.Lang.Object>();
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static long next = 0x1000;

        /// <summary>A new reference to a Java object; zero for null.</summary>
        public static IntPtr NewRef(object? javaObject)
        {
            if (javaObject == null)
                return IntPtr.Zero;
            lock (gate)
            {
                next += 4;
                refs[(IntPtr)next] = javaObject;
                return (IntPtr)next;
            }
        }

        /// <summary>The Java object a reference stands for; null for zero.</summary>
        public static object? Deref(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
                return refs.TryGetValue(handle, out var o) ? o : throw new InvalidOperationException($"JNI ERROR: use of deleted or invalid reference 0x{handle:x}");
        }

        public static void DeleteRef(IntPtr handle)
        {
            lock (gate)
                refs.Remove(handle);
        }

        /// <summary>Binds a managed peer to the Java object a handle refers to.</summary>
        internal static void Bind(IntPtr handle, Java.Lang.Object peer)
        {
            var target = Deref(handle)!;
            if (!ReferenceEquals(target, peer))
                peers.AddOrUpdate(target, peer);
        }

        /// <summary>The managed peer of a Java object, if it has one.</summary>
        public static Java.Lang.Object? PeerOf(object javaObject) =>
            javaObject as Java.Lang.Object ?? (peers.TryGetValue(javaObject, out var p) ? p : null);

        public static JavaClass FindClass(string name)
        {
            lock (gate)
            {
                if (!classes.TryGetValue(name, out var c))
                    classes[name] = c = new JavaClass(name);
                return c;
            }
        }

        /// <summary>The Java class of an object: String, the library class, or the class of a callable wrapper.</summary>
        public static JavaClass ClassOf(object javaObject) => javaObject switch
        {
            string => FindClass("java/lang/String"),
            CallableWrapper w => FindClass(w.ClassName),
            Java.Lang.Object o => FindClass(JniName(o.GetType())),
            _ => FindClass(javaObject.GetType().FullName!.Replace('.', '/')),
        };

        static string JniName(Type type) =>
            type.GetCustomAttribute<RegisterAttribute>(false)?.Name ?? "acw/" + type.FullName!.Replace('.', '/');

        public static bool IsInstanceOf(object javaObject, JavaClass javaClass)
        {
            if (javaClass.Name == "java/lang/Object")
                return true;
            var peer = javaObject is string ? null : PeerOf(javaObject);
            if (javaObject is Java.Lang.Object || javaObject is CallableWrapper)
                return peer != null && Registered(peer.GetType()).Contains(javaClass.Name);
            if (javaObject is string)
                return javaClass.Name == "java/lang/String";
            return javaClass.LibraryType?.IsInstanceOfType(javaObject) == true;
        }

        static IEnumerable<string> Registered(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
                yield return JniName(t);
            foreach (var i in type.GetInterfaces())
                if (i.GetCustomAttribute<RegisterAttribute>(false) is { } r)
                    yield return r.Name;
        }

        static readonly Dictionary<string, Type?> libraryTypes = new Dictionary<string, Type?>();

        /// <summary>
        /// Looks a Java class up on the classpath: the loaded assemblies, then the assemblies in the app's folder.
        /// </summary>
        internal static Type? FindLibraryType(string jniName)
        {
            lock (gate)
            {
                if (libraryTypes.TryGetValue(jniName, out var known))
                    return known;
                var name = jniName.Replace('/', '.');
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
                foreach (var dll in type == null ? Directory.GetFiles(AppContext.BaseDirectory, "*.dll") : Array.Empty<string>())
                {
                    try { type = Assembly.LoadFrom(dll).GetType(name); } catch (BadImageFormatException) { }
                    if (type != null)
                        break;
                }
                return libraryTypes[jniName] = type;
            }
        }

        /// <summary>The managed type that declares an Android callable wrapper class of that name.</summary>
        static Type? FindManagedType(string jniName) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.OfType<Type>().ToArray(); } })
                .FirstOrDefault(t => t.GetCustomAttribute<RegisterAttribute>(false)?.Name == jniName);

        /// <summary>Allocates a Java object of a class without running its constructor.</summary>
        internal static object Allocate(string className)
        {
            if (FindLibraryType(className) is { } t)
                return RuntimeHelpers.GetUninitializedObject(t);
            if (FindManagedType(className) != null)
                return new CallableWrapper(className);
            throw new TypeLoadException($"java.lang.NoClassDefFoundError: {className}");
        }

        /// <summary>Runs the Java constructor of that signature on an allocated object.</summary>
        internal static void Construct(object javaObject, string signature, object?[] args)
        {
            if (javaObject is CallableWrapper)
                return;
            var ctor = javaObject.GetType().GetConstructors().FirstOrDefault(c => c.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException($"java.lang.NoSuchMethodError: <init>{signature}");
            Invoke(ctor, javaObject, args);
        }

        /// <summary>The type codes of a JNI method signature's parameters, and its return type's code.</summary>
        internal static (List<char> parameters, char ret) ParseSignature(string signature)
        {
            var list = new List<char>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                char code = signature[i];
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                list.Add(code == '[' ? 'L' : code);
                i++;
            }
            char ret = signature[i + 1];
            return (list, ret == '[' ? 'L' : ret);
        }

        /// <summary>Decodes JNI argument slots by the signature: L… as the Java object its handle refers to.</summary>
        internal static object?[] Decode(string signature, Func<int, (bool z, int i, IntPtr l)> slot)
        {
            var (codes, _) = ParseSignature(signature);
            return codes.Select((c, n) => c switch
            {
                'Z' => (object)slot(n).z,
                'I' => slot(n).i,
                'L' => Deref(slot(n).l),
                _ => throw new NotSupportedException($"JNI type {c}"),
            }).ToArray();
        }

        /// <summary>
        /// A Java-side call of a method on a Java object. When the object's managed peer is a managed class
        /// (not DoNotGenerateAcw) that implements or overrides the registered method, the call goes through that
        /// method's Register connector and the binding's n_… handler; otherwise the Java class's own method runs.
        /// With isVirtual false (a non-virtual call to the declaring Java class) the Java method always runs.
        /// </summary>
        public static object? CallMethod(object javaObject, string name, string signature, params object?[] args) =>
            Call(javaObject, name, signature, args, true);

        internal static object? Call(object javaObject, string name, string signature, object?[] args, bool isVirtual)
        {
            var (codes, ret) = ParseSignature(signature);
            if (isVirtual && PeerOf(javaObject) is { } peer && Connector(peer.GetType(), name, signature) is { } connector)
            {
                var handler = (Delegate)connector.Invoke(null, null)!;
                var locals = new List<IntPtr> { NewRef(javaObject) };
                var jniArgs = new List<object?> { IntPtr.Zero, locals[0] };
                for (int n = 0; n < codes.Count; n++)
                {
                    if (codes[n] == 'L')
                        locals.Add(NewRef(args[n]));
                    jniArgs.Add(codes[n] == 'L' ? locals[locals.Count - 1] : args[n]);
                }
                var result = Invoke(handler.Method, handler.Target, jniArgs.ToArray(), handler);
                locals.ForEach(DeleteRef);
                if (ret != 'L')
                    return result;
                var returned = Deref((IntPtr)result!);
                DeleteRef((IntPtr)result!);
                return returned;
            }
            var method = javaObject.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length)
                ?? throw new MissingMethodException($"java.lang.NoSuchMethodError: {ClassOf(javaObject).Name}.{name}{signature}");
            return Invoke(method, javaObject, args);
        }

        /// <summary>Runs a method, constructor or handler, throwing what it throws.</summary>
        internal static object? Invoke(MethodBase method, object? target, object?[] args, Delegate? handler = null)
        {
            try
            {
                return handler != null ? handler.DynamicInvoke(args) : method is ConstructorInfo c && target == null ? c.Invoke(args) : method.Invoke(target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>The Get…Handler method of the registered method that the peer type implements or overrides.</summary>
        static MethodInfo? Connector(Type peerType, string name, string signature)
        {
            if (peerType.GetCustomAttribute<RegisterAttribute>(false) is { DoNotGenerateAcw: true })
                return null;
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = peerType; t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(all))
                    if (m.GetCustomAttribute<RegisterAttribute>(false) is { } r && r.Name == name && r.Signature == signature)
                    {
                        var most = peerType.GetMethod(m.Name, m.GetParameters().Select(p => p.ParameterType).ToArray());
                        return most?.DeclaringType == m.DeclaringType ? null : Resolve(r.Connector!, t);
                    }
            foreach (var i in peerType.GetInterfaces())
                foreach (var m in i.GetMethods())
                    if (m.GetCustomAttribute<RegisterAttribute>() is { } r && r.Name == name && r.Signature == signature)
                        return Resolve(r.Connector!, i);
            return null;
        }

        static MethodInfo Resolve(string connector, Type declaring)
        {
            var parts = connector.Split(':', 2);
            var type = parts.Length == 2 ? Type.GetType(parts[1], true)! : declaring;
            return type.GetMethod(parts[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingMethodException($"connector {connector}");
        }

        /// <summary>The invoker type named in an interface's Register attribute.</summary>
        internal static Type InvokerOf(Type iface) =>
            iface.Assembly.GetType(iface.GetCustomAttribute<RegisterAttribute>(false)?.Connector ?? "")
                ?? throw new InvalidCastException($"no invoker for {iface.FullName}");
    }
}
