/*
 * Runs the ScreenUtil and OrbitTouchDelegate bindings on the stubbed runtime with a phone-like
 * Context: conversions against hand-worked numbers, tablet detection, touch routing through a
 * parent view, and a Java-style call into a managed override.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Com.Galredex.Orbitsdk;
using Xunit;

namespace OrbitSdk.Tests {
    public class BindingTests {
        private readonly Context phone = new Context(2.625f, 3f, 392);

        /// <summary>
        /// Records the delegate and still calls base, so the Java-side list also gets it; the last
        /// test needs both.
        /// </summary>
        private class Recording : OrbitTouchDelegate {
            public TouchDelegate Applied;

            public Recording(View view) : base(view) {
            }

            public override void ApplyTouchDelegate(TouchDelegate touchDelegate) {
                Applied = touchDelegate;
                base.ApplyTouchDelegate(touchDelegate);
            }
        }

        [Fact]
        public void ConvertsWithTheScreensMetrics() {
            Assert.NotEqual(IntPtr.Zero, new ScreenUtil().Handle);
            // 12 × 2.625 = 31.5, 21 / 2.625 = 8, 14 × 3 = 42, 42 / 3 = 14, and 3 × 2.625 = 7.875,
            // giving 8 rounded and 7 truncated.
            Assert.Equal(31.5f, ScreenUtil.CalcDimenA(phone, 12));
            Assert.Equal(8f, ScreenUtil.CalcDimenB(phone, 21));
            Assert.Equal(42f, ScreenUtil.CalcDimen1(phone, 14));
            Assert.Equal(14f, ScreenUtil.CalcDimen2(phone, 42));
            Assert.Equal(8, ScreenUtil.CalcDimenX(phone, 3, true));
            Assert.Equal(7, ScreenUtil.CalcDimenX(phone, 3, false));
            // Assert.Throws wants this exact type, so the exception must not arrive wrapped in a
            // TargetInvocationException.
            Assert.Throws<NullReferenceException>(() => ScreenUtil.CalcDimenA(null, 1));
        }

        [Fact]
        public void TellsATabletFromItsSmallestWidth() {
            Assert.False(ScreenUtil.IsTablet(phone));
            Assert.True(ScreenUtil.IsTablet(new Context(2f, 2f, 600)));
        }

        [Fact]
        public void RoutesEachTouchToTheDelegateWhoseBoundsHoldIt() {
            View parent = new View(phone), left = new View(phone), right = new View(phone);
            OrbitTouchDelegate orbit = new OrbitTouchDelegate(parent);
            orbit.ApplyTouchDelegate(new TouchDelegate(new Rect(0, 0, 50, 50), left));
            orbit.ApplyTouchDelegate(null);
            orbit.ApplyTouchDelegate(new TouchDelegate(new Rect(50, 0, 100, 50), right));
            parent.TouchDelegate = orbit;
            foreach (int x in new[] { 10, 20, 60, 110 }) {
                parent.DispatchTouchEvent(new MotionEvent(x, 10));
            }
            // 10 and 20 lie in left's 0 to 49, 60 in right's 50 to 99, and 110 in neither, so the
            // parent counts it; the null delegate adds nothing.
            Assert.Equal(new[] { 2, 1, 1 }, new[] { left.Touches, right.Touches, parent.Touches });
        }

        [Fact]
        public void JavaCallsReachAManagedOverride() {
            View parent = new View(phone), child = new View(phone);
            Recording recording = new Recording(parent);
            TouchDelegate touchDelegate = new TouchDelegate(new Rect(0, 0, 50, 50), child);
            // CallVoidMethod must find Recording's override whose base is registered as this
            // member and run it through that base's connector.
            JNIEnv.CallVoidMethod(recording.Handle, "a.(Landroid/view/TouchDelegate;)V", touchDelegate.Handle);
            Assert.Same(touchDelegate, recording.Applied);
            parent.TouchDelegate = recording;
            // Reaching child shows the base call stored the delegate.
            parent.DispatchTouchEvent(new MotionEvent(10, 10));
            Assert.Equal(1, child.Touches);
        }
    }
}
