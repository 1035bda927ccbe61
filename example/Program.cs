using System;
using Android.Content;
using Com.Galredex.Orbitsdk;

// What each ScreenUtil call gives for a phone and a tablet.
Context phone = new Context(2.625f, 3f, 392);
foreach (Context context in new[] { phone, new Context(2f, 2f, 800) }) {
    Console.WriteLine($"CalcDimenA(12) {ScreenUtil.CalcDimenA(context, 12)}, CalcDimenB(21) {ScreenUtil.CalcDimenB(context, 21)}, "
        + $"CalcDimen1(14) {ScreenUtil.CalcDimen1(context, 14)}, CalcDimen2(42) {ScreenUtil.CalcDimen2(context, 42)}, "
        + $"CalcDimenX(3, true) {ScreenUtil.CalcDimenX(context, 3, true)}, CalcDimenX(3, false) {ScreenUtil.CalcDimenX(context, 3, false)}, "
        + $"IsTablet {ScreenUtil.IsTablet(context)}");
}
