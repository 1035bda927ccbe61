// Stand-in for Android.Runtime and java.lang.Object's managed peer, parts of the .NET for Android
// runtime. A handle is a GCHandle, an index into the runtime's one handle table.
using System;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;

namespace Android.Runtime {
    /// <summary>
    /// The Java name of a class or member; a member's also gives its descriptor and the connector
    /// that hands back the handler through which Java reaches a managed override.
    /// </summary>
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
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public static class JNINativeWrapper {
        public static Delegate CreateDelegate(Delegate dlg) {
            return dlg;
        }
    }

    public class XAPeerMembers : JniPeerMembers {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) {
        }
    }
}

namespace Java.Lang {
    [Register("java/lang/Object")]
    public class Object {
        private Object peer;

        /// <summary>
        /// Makes a Java object, its own managed peer until another takes its handle.
        /// </summary>
        public Object() {
            SetHandle(Add(this), JniHandleOwnership.TransferLocalRef);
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

        internal static IntPtr Add(object value) {
            return GCHandle.ToIntPtr(GCHandle.Alloc(value));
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
