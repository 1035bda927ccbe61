/*
 * Managed peer for the Java class com/galredex/orbitsdk/T, a subclass of
 * android.view.TouchDelegate. Constructing it from C# creates the matching Java object through
 * JNI. ApplyTouchDelegate forwards to the Java method "a" by virtual dispatch. The static handler
 * getter and n_ApplyTouchDelegate are the path by which Java calls back into C#: they turn the raw
 * handles into managed peers and then call the same virtual method. Every JNI lookup goes through
 * the shared static _members.
 */
using System;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Galredex.Orbitsdk {
    [Register("com/galredex/orbitsdk/T", DoNotGenerateAcw = true)]
    public class OrbitTouchDelegate : TouchDelegate {
        private static Delegate cb_applyTouchDelegate;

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

        protected OrbitTouchDelegate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        [Register(".ctor", "(Landroid/view/View;)V", "")]
        public unsafe OrbitTouchDelegate(View view) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
            // A nonzero Handle means a Java instance is already bound to this peer, so creating a
            // second one is skipped.
            if (Handle != IntPtr.Zero) {
                return;
            }
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(view == null ? IntPtr.Zero : view.Handle);
            // StartCreateInstance allocates the Java object. The handle is bound to this peer
            // before FinishCreateInstance runs the constructor, so the instance is already linked
            // when construction completes.
            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance("(Landroid/view/View;)V", GetType(), args);
            SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("(Landroid/view/View;)V", this, args);
            // Keeps view reachable until the JNI call has returned, because only its raw handle
            // was placed in args.
            GC.KeepAlive(view);
        }

        private static Delegate GetA_Landroid_view_TouchDelegate_Handler() {
            // The delegate is created on first request and then cached in the static field, so
            // later requests return the same instance.
            if (cb_applyTouchDelegate == null) {
                cb_applyTouchDelegate = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_ApplyTouchDelegate));
            }
            return cb_applyTouchDelegate;
        }

        private static void n_ApplyTouchDelegate(IntPtr jnienv, IntPtr nativeThis, IntPtr nativeDelegate) {
            // DoNotTransfer is used because both handles are only borrowed for this callback, so
            // the managed peers must not take ownership of them.
            OrbitTouchDelegate self = Java.Lang.Object.GetObject<OrbitTouchDelegate>(jnienv, nativeThis, JniHandleOwnership.DoNotTransfer);
            TouchDelegate touchDelegate = Java.Lang.Object.GetObject<TouchDelegate>(nativeDelegate, JniHandleOwnership.DoNotTransfer);
            self.ApplyTouchDelegate(touchDelegate);
        }

        [Register("a", "(Landroid/view/TouchDelegate;)V", "GetA_Landroid_view_TouchDelegate_Handler")]
        public virtual unsafe void ApplyTouchDelegate(TouchDelegate touchDelegate) {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue(touchDelegate == null ? IntPtr.Zero : touchDelegate.Handle);
            // A virtual invocation lets an override of "a" in a Java subclass run instead of the
            // base method.
            _members.InstanceMethods.InvokeVirtualVoidMethod("a.(Landroid/view/TouchDelegate;)V", this, args);
            GC.KeepAlive(touchDelegate);
        }

        internal static readonly JniPeerMembers _members = new XAPeerMembers("com/galredex/orbitsdk/T", typeof(OrbitTouchDelegate));
    }
}
