/*
 * Prints each ScreenUtil conversion for a phone-like and a tablet-like screen, then routes three
 * touches through one OrbitTouchDelegate holding two child delegates and prints every view's
 * count.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Com.Galredex.Orbitsdk;

// CalcDimenA(12), B(21), 1(14), 2(42), X(3, true), X(3, false), IsTablet
Context phone = new Context(2.625f, 3f, 392);
// The phone prints 31.5 8 42 14 8 7 False, since 3 dp there is 7.875 px, rounded to 8 or truncated
// to 7.
foreach (Context context in new[] { phone, new Context(2f, 2f, 800) }) {
    Console.WriteLine($"{ScreenUtil.CalcDimenA(context, 12)} {ScreenUtil.CalcDimenB(context, 21)} {ScreenUtil.CalcDimen1(context, 14)} {ScreenUtil.CalcDimen2(context, 42)} "
        + $"{ScreenUtil.CalcDimenX(context, 3, true)} {ScreenUtil.CalcDimenX(context, 3, false)} {ScreenUtil.IsTablet(context)}");
}

View parent = new View(phone), left = new View(phone), right = new View(phone);
OrbitTouchDelegate orbit = new OrbitTouchDelegate(parent);
orbit.ApplyTouchDelegate(new TouchDelegate(new Rect(0, 0, 50, 50), left));
orbit.ApplyTouchDelegate(new TouchDelegate(new Rect(50, 0, 100, 50), right));
parent.TouchDelegate = orbit;
// 10 falls in left's bounds, 60 in right's, and 110 in neither, so the parent counts only that
// last touch itself.
foreach (int x in new[] { 10, 60, 110 }) {
    parent.DispatchTouchEvent(new MotionEvent(x, 10));
    Console.WriteLine($"touch at x {x}: left {left.Touches}, right {right.Touches}, parent {parent.Touches}");
}
