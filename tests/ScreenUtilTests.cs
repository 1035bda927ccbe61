using System;
using Android.Content;
using Com.Galredex.Orbitsdk;
using Xunit;

namespace OrbitSdk.Tests {
    public class ScreenUtilTests {
        private readonly Context phone = new Context(2.625f, 3f, 392);

        [Fact]
        public void ConvertsWithTheScreensMetrics() {
            Assert.NotEqual(IntPtr.Zero, new ScreenUtil().Handle);
            Assert.Equal(31.5f, ScreenUtil.CalcDimenA(phone, 12));
            Assert.Equal(8f, ScreenUtil.CalcDimenB(phone, 21));
            Assert.Equal(42f, ScreenUtil.CalcDimen1(phone, 14));
            Assert.Equal(14f, ScreenUtil.CalcDimen2(phone, 42));
            Assert.Equal(8, ScreenUtil.CalcDimenX(phone, 3, true));
            Assert.Equal(7, ScreenUtil.CalcDimenX(phone, 3, false));
        }

        [Fact]
        public void TellsATabletFromItsSmallestWidth() {
            Assert.False(ScreenUtil.IsTablet(phone));
            Assert.True(ScreenUtil.IsTablet(new Context(2f, 2f, 600)));
        }

        [Fact]
        public void NullContextThrowsFromTheJavaSide() {
            Assert.Throws<NullReferenceException>(() => ScreenUtil.CalcDimenA(null, 1));
        }
    }
}
