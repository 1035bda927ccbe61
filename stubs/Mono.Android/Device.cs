// Stand-in for the Android device: its screen and its views, each class its own Java object.
using System;
using Android.Runtime;

namespace Android.Content {
    /// <summary>
    /// The device's screen, as whoever runs the code makes it.
    /// </summary>
    [Register("android/content/Context")]
    public class Context : Java.Lang.Object {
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

namespace Android.Views {
    [Register("android/view/View")]
    public class View : Java.Lang.Object {
    }

    [Register("android/view/TouchDelegate")]
    public class TouchDelegate : Java.Lang.Object {
        protected TouchDelegate(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {
        }
    }
}
