// Stand-in for the Java class com.galredex.orbitsdk.ScreenUtil: the members the binding calls.
using System;
using Android.Content;

namespace com.galredex.orbitsdk {
    internal class ScreenUtil : Java.Lang.Object {
        public static float a(Context context, float dp) {
            return dp * context.Density;
        }

        public static float b(Context context, float px) {
            return px / context.Density;
        }

        public static float calcDimen1(Context context, float sp) {
            return sp * context.ScaledDensity;
        }

        public static float calcDimen2(Context context, float px) {
            return px / context.ScaledDensity;
        }

        public static int calcDimenX(Context context, int dp, bool round) {
            float px = dp * context.Density;
            return round ? (int)MathF.Round(px, MidpointRounding.AwayFromZero) : (int)px;
        }

        public static bool isTablet(Context context) {
            return context.SmallestScreenWidthDp >= 600;
        }
    }
}
