// Stand-in for Java.Interop, the JNI layer of the .NET for Android runtime, with the Java VM in this
// process: the Java class "a/b/X" is the C# class a.b.X in the assembly of the managed peer type.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop {
    /// <summary>
    /// One 8-byte union, as JNI's jvalue.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    public struct JniArgumentValue {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal IntPtr l;

        public JniArgumentValue(IntPtr value) : this() { l = value; }
        public JniArgumentValue(float value) : this() { f = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(bool value) : this() { z = value; }
    }

    public struct JniObjectReference {
        public IntPtr Handle;
    }

    /// <summary>
    /// Its own JniPeerType, InstanceMethods and StaticMethods.
    /// </summary>
    public class JniPeerMembers {
        private readonly Type javaType;
        public JniObjectReference PeerReference;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) {
            javaType = managedPeerType.Assembly.GetType(jniPeerTypeName.Replace('/', '.'), true);
            ManagedPeerType = managedPeerType;
            PeerReference.Handle = Java.Lang.Object.Add(javaType);
        }

        public Type ManagedPeerType { get; }
        public JniPeerMembers JniPeerType { get { return this; } }
        public JniPeerMembers InstanceMethods { get { return this; } }
        public JniPeerMembers StaticMethods { get { return this; } }

        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) {
            return new JniObjectReference { Handle = ((Java.Lang.Object)Call(javaType, null, constructorSignature, parameters)).Handle };
        }

        /// <summary>
        /// StartCreateInstance has run the constructor already.
        /// </summary>
        public unsafe void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters) {
        }

        /// <summary>
        /// Runs the Java method itself, never a managed override of it.
        /// </summary>
        public unsafe void InvokeVirtualVoidMethod(string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) {
            Call(javaType, Java.Lang.Object.Get(self.Handle), encodedMember, parameters);
        }

        public unsafe float InvokeSingleMethod(string encodedMember, JniArgumentValue* parameters) {
            return (float)Call(javaType, null, encodedMember, parameters);
        }

        public unsafe int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) {
            return (int)Call(javaType, null, encodedMember, parameters);
        }

        public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) {
            return (bool)Call(javaType, null, encodedMember, parameters);
        }

        /// <summary>
        /// Runs what member ("name.(descriptor)", or a constructor's descriptor) names exactly, a
        /// static method when target is null; none throws, as JNI's NoSuchMethodError.
        /// </summary>
        internal static unsafe object Call(Type type, object target, string member, JniArgumentValue* args) {
            int dot = member.IndexOf('.');
            MethodBase[] methods = dot < 0
                ? type.GetConstructors()
                : type.GetMethods(BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance));
            foreach (MethodBase method in methods) {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == (dot < 0 ? ".ctor" : member.Substring(0, dot))
                    && "(" + string.Concat(parameters.Select(parameter => Signature(parameter.ParameterType))) + ")"
                        + Signature(method is MethodInfo info ? info.ReturnType : typeof(void)) == member.Substring(dot + 1)) {
                    object[] values = new object[parameters.Length];
                    for (int i = 0; i < values.Length; i++) {
                        Type kind = parameters[i].ParameterType;
                        values[i] = kind == typeof(float) ? args[i].f : kind == typeof(int) ? args[i].i : kind == typeof(bool) ? args[i].z : Java.Lang.Object.Get(args[i].l);
                    }
                    // Unwrapped, an exception thrown on the Java side reaches the caller as itself.
                    return method is ConstructorInfo constructor
                        ? constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, values, null)
                        : method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
                }
            }
            throw new MissingMethodException(type.FullName, member);
        }

        private static string Signature(Type type) {
            return type == typeof(void) ? "V" : type == typeof(float) ? "F" : type == typeof(int) ? "I" : type == typeof(bool) ? "Z"
                : "L" + type.GetCustomAttribute<RegisterAttribute>(false)?.Name + ";";
        }
    }
}
