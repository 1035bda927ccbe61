// Stand-in for the .NET for Android runtime: a handle is a GCHandle, an index into the runtime's
// one handle table, and the Java class "a/b/X" is the C# class a.b.X in the managed peer's assembly.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Android.Runtime {
    public sealed class RegisterAttribute : Attribute {
        public readonly string Name, Signature, Connector;
        public bool DoNotGenerateAcw;

        public RegisterAttribute(string name, string signature = null, string connector = null) {
            Name = name;
            Signature = signature;
            Connector = connector;
        }
    }

    public enum JniHandleOwnership {
        DoNotTransfer,
        TransferLocalRef,
    }

    public static class JNINativeWrapper {
        /// <summary>
        /// Returns the delegate unchanged; .NET for Android wraps it in a method that catches
        /// managed exceptions before they reach Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) {
            return dlg;
        }
    }

    // Calls as Java code does: an override through the connector that the base method names.
    public static class JNIEnv {
        /// <summary>
        /// Takes the member as "name.(signature)" and the arguments as handles, where .NET for
        /// Android's JNIEnv.CallVoidMethod takes a jmethodID and JValue arguments.
        /// </summary>
        public static unsafe void CallVoidMethod(IntPtr handle, string member, params IntPtr[] args) {
            foreach (MethodInfo method in Java.Lang.Object.GetObject<Java.Lang.Object>(handle, JniHandleOwnership.DoNotTransfer).GetType().GetMethods()) {
                MethodInfo declared = method.GetBaseDefinition();
                RegisterAttribute register = declared.GetCustomAttribute<RegisterAttribute>();
                if (method.DeclaringType != declared.DeclaringType && register?.Name + "." + register?.Signature == member) {
                    Delegate handler = (Delegate)declared.DeclaringType.GetMethod(register.Connector, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                    handler.DynamicInvoke(new object[] { IntPtr.Zero, handle }.Concat(args.Cast<object>()).ToArray());
                    return;
                }
            }
            object target = Java.Lang.Object.Get(handle);
            fixed (JniArgumentValue* parameters = Array.ConvertAll(args, arg => new JniArgumentValue(arg))) {
                JniPeerMembers.Call(target.GetType(), target, member, parameters);
            }
        }
    }

    public class XAPeerMembers : JniPeerMembers {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) {
        }
    }
}

namespace Java.Lang {
    public class Object {
        private Object peer;

        // A new Java object, its own peer until another takes its handle.
        public Object() {
            SetHandle(GCHandle.ToIntPtr(GCHandle.Alloc(this)), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer) {
            if (handle != IntPtr.Zero) {
                SetHandle(handle, transfer);
            }
        }

        public IntPtr Handle { get; private set; }
        public virtual JniPeerMembers JniPeerMembers { get { return null; } }
        protected virtual IntPtr ThresholdClass { get { return IntPtr.Zero; } }
        protected virtual Type ThresholdType { get { return null; } }

        protected void SetHandle(IntPtr handle, JniHandleOwnership transfer) {
            Handle = handle;
            ((Object)Get(handle)).peer = this;
        }

        internal static object Get(IntPtr handle) {
            return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr(handle).Target;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : Object {
            return GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : Object {
            return (T)((Object)Get(handle))?.peer;
        }
    }
}

namespace Java.Interop {
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue {
        [FieldOffset(0)] internal bool z;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal float f;
        [FieldOffset(0)] internal IntPtr l;

        public JniArgumentValue(IntPtr value) { l = value; }
        public JniArgumentValue(float value) { f = value; }
        public JniArgumentValue(int value) { i = value; }
        public JniArgumentValue(bool value) { z = value; }
    }

    public struct JniObjectReference {
        public IntPtr Handle;
    }

    public class JniPeerMembers {
        private readonly Type javaType;
        public JniObjectReference PeerReference;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) {
            javaType = managedPeerType.Assembly.GetType(jniPeerTypeName.Replace('/', '.'), true);
            ManagedPeerType = managedPeerType;
        }

        public Type ManagedPeerType { get; }
        public JniPeerMembers JniPeerType { get { return this; } }
        public JniPeerMembers InstanceMethods { get { return this; } }
        public JniPeerMembers StaticMethods { get { return this; } }

        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) {
            return new JniObjectReference { Handle = ((Java.Lang.Object)Call(javaType, null, constructorSignature, parameters)).Handle };
        }

        public unsafe void FinishCreateInstance(string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters) {
        }

        // Runs the Java method itself, never a managed override.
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

        internal static unsafe object Call(Type type, object target, string member, JniArgumentValue* args) {
            int dot = member.IndexOf('.');
            foreach (MethodBase method in dot < 0 ? (MethodBase[])type.GetConstructors() : type.GetMethods()) {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == (dot < 0 ? ".ctor" : member.Substring(0, dot))
                    && "(" + string.Concat(parameters.Select(parameter => Signature(parameter.ParameterType))) + ")"
                        + Signature(method is MethodInfo info ? info.ReturnType : typeof(void)) == member.Substring(dot + 1)) {
                    object[] values = new object[parameters.Length];
                    for (int i = 0; i < values.Length; i++) {
                        Type kind = parameters[i].ParameterType;
                        values[i] = kind == typeof(float) ? args[i].f : kind == typeof(int) ? args[i].i : kind == typeof(bool) ? args[i].z : Java.Lang.Object.Get(args[i].l);
                    }
                    return method is ConstructorInfo constructor
                        ? constructor.Invoke(BindingFlags.DoNotWrapExceptions, null, values, null)
                        : method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, values, null);
                }
            }
            throw new MissingMethodException(type.FullName, member);
        }

        private static string Signature(Type type) {
            // Maps only void, float, int, bool and types with a Register name; any other type,
            // string included, becomes "L;", unlike a JNI descriptor.
            return type == typeof(void) ? "V" : type == typeof(float) ? "F" : type == typeof(int) ? "I" : type == typeof(bool) ? "Z"
                : "L" + type.GetCustomAttribute<RegisterAttribute>(false)?.Name + ";";
        }
    }
}
