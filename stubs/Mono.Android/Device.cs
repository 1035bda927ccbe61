// Stand-in for the Android device: its screen and views, each class its own Java object.
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Content {
    [Register("android/content/Context")]
    public class Context : Java.Lang.Object {
        /// <summary>
        /// Android's Context is abstract and reads these values through its resources; this stub is
        /// given them directly.
        /// </summary>
        public Context(float density, float scaledDensity, int smallestScreenWidthDp) {
            Density = density;
            ScaledDensity = scaledDensity;
            SmallestScreenWidthDp = smallestScreenWidthDp;
        }

        public float Density { get; }
        public float ScaledDensity { get; }
        public int SmallestScreenWidthDp { get; }
    }
}

namespace Android.Graphics {
    [Register("android/graphics/Rect")]
    public class Rect : Java.Lang.Object {
        private readonly Rectangle rectangle;

        public Rect(int left, int top, int right, int bottom) {
            rectangle = Rectangle.FromLTRB(left, top, right, bottom);
        }

        public bool Contains(int x, int y) {
            return rectangle.Contains(x, y);
        }
    }
}

namespace Android.Views {
    [Register("android/view/MotionEvent")]
    public class MotionEvent : Java.Lang.Object {
        public MotionEvent(float x, float y) {
            X = x;
            Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }

    [Register("android/view/View")]
    public class View : Java.Lang.Object {
        private TouchDelegate touchDelegate;

        public View(Context context) {
        }

        public TouchDelegate TouchDelegate {
            set { touchDelegate = (TouchDelegate)Get(value?.Handle ?? IntPtr.Zero); }
        }

        public int Touches { get; private set; }

        public bool DispatchTouchEvent(MotionEvent e) {
            if (touchDelegate == null || !touchDelegate.OnTouchEvent(e)) {
                Touches++;
            }
            return true;
        }
    }

    [Register("android/view/TouchDelegate")]
    public class TouchDelegate : Java.Lang.Object {
        private readonly Rect bounds;
        private readonly View delegateView;

        public TouchDelegate(Rect bounds, View delegateView) {
            this.bounds = bounds;
            this.delegateView = delegateView;
        }

        protected TouchDelegate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }

        /// <summary>
        /// Android's TouchDelegate follows a gesture from its down event with a slop and moves the
        /// event into the delegate; this stub tests each event alone.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e) {
            return bounds.Contains((int)e.X, (int)e.Y) && delegateView.DispatchTouchEvent(e);
        }
    }
}
