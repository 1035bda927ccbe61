// Stand-in for the Java class com.galredex.orbitsdk.T: the members the binding calls.
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace com.galredex.orbitsdk {
    internal class T : TouchDelegate {
        private readonly List<TouchDelegate> delegates = new List<TouchDelegate>();

        public T(View view) : base(new Rect(0, 0, 0, 0), view) {
        }

        public void a(TouchDelegate touchDelegate) {
            if (touchDelegate != null) {
                delegates.Add(touchDelegate);
            }
        }

        public override bool OnTouchEvent(MotionEvent e) {
            return delegates.Exists(touchDelegate => touchDelegate.OnTouchEvent(e));
        }
    }
}
