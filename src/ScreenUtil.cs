/*
 * Managed peer for com/galredex/orbitsdk/ScreenUtil that exposes its static Java methods to C#.
 * Each wrapper packs its arguments into a stack-allocated JNI argument array and calls the static
 * method through _members by name and signature. It then keeps the Context alive until the call
 * has returned. The four float methods share InvokeFloat and differ only in the Java method name.
 * CalcDimenX and IsTablet build their own arrays because their signatures differ. A null Context
 * reaches Java as a null reference.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Galredex.Orbitsdk {
    [Register("com/galredex/orbitsdk/ScreenUtil", DoNotGenerateAcw = true)]
    public class ScreenUtil : Java.Lang.Object {
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        protected ScreenUtil(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [Register(".ctor", "()V", "")]
        public unsafe ScreenUtil() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // A nonzero Handle means a Java instance is already bound, for example when the peer
            // is activated from Java, so no second instance is created.
            if (Handle != IntPtr.Zero) {
                return;
            }
            // The no-argument constructor signature takes no values, so null is passed for the
            // argument array.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        private static IntPtr HandleOf(Context context) {
            // A null Context maps to a zero handle, which Java receives as null rather than
            // failing on the managed side.
            return context == null ? IntPtr.Zero : context.Handle;
        }

        /// <summary>
        /// The signature has the form "name.(params)return". For example,
        /// "a.(Landroid/content/Context;F)F" selects static a(Context, float) returning float. The
        /// JNI parameter types must match the two values packed here.
        /// </summary>
        private static unsafe float InvokeFloat(string signature, Context context, float value) {
            // There are two slots, filled in Java parameter order: the Context handle first, then
            // the float.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue(HandleOf(context));
            args[1] = new JniArgumentValue(value);
            float result = _members.StaticMethods.InvokeSingleMethod(signature, args);
            // Only the raw handle was passed to JNI, so the Context must stay reachable until the
            // call completes.
            GC.KeepAlive(context);
            return result;
        }

        [Register("a", "(Landroid/content/Context;F)F", "")]
        public static float CalcDimenA(Context context, float value) {
            return InvokeFloat("a.(Landroid/content/Context;F)F", context, value);
        }

        [Register("b", "(Landroid/content/Context;F)F", "")]
        public static float CalcDimenB(Context context, float value) {
            return InvokeFloat("b.(Landroid/content/Context;F)F", context, value);
        }

        [Register("calcDimen1", "(Landroid/content/Context;F)F", "")]
        public static float CalcDimen1(Context context, float value) {
            return InvokeFloat("calcDimen1.(Landroid/content/Context;F)F", context, value);
        }

        [Register("calcDimen2", "(Landroid/content/Context;F)F", "")]
        public static float CalcDimen2(Context context, float value) {
            return InvokeFloat("calcDimen2.(Landroid/content/Context;F)F", context, value);
        }

        [Register("calcDimenX", "(Landroid/content/Context;IZ)I", "")]
        public static unsafe int CalcDimenX(Context context, int value, bool flag) {
            // There are three slots, matching (Context, int, boolean). The bool is marshalled as a
            // JNI boolean.
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue(HandleOf(context));
            args[1] = new JniArgumentValue(value);
            args[2] = new JniArgumentValue(flag);
            int result = _members.StaticMethods.InvokeInt32Method("calcDimenX.(Landroid/content/Context;IZ)I", args);
            GC.KeepAlive(context);
            return result;
        }

        [Register("isTablet", "(Landroid/content/Context;)Z", "")]
        public static unsafe bool IsTablet(Context context) {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(HandleOf(context));
            bool result = _members.StaticMethods.InvokeBooleanMethod("isTablet.(Landroid/content/Context;)Z", args);
            GC.KeepAlive(context);
            return result;
        }

        /// <summary>
        /// A single static instance caches the Java class reference and method IDs for every
        /// wrapper. class_ref and ThresholdClass read their handle from it.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/galredex/orbitsdk/ScreenUtil", typeof(ScreenUtil));
    }
}
