namespace Talretec.Tests.TypeUtil {
    using Talretec.Type;
    using Talretec.Util;
    using Xunit;

    /// <summary>
    /// EMU・ピクセル・論理単位の変換の規則
    /// </summary>
    public class UnitConverterTests {
        [Theory]
        // 1 pt (12700 EMU) at 96 dpi is 1.33 units, rounded to 1.
        [InlineData("EmuToLogical", 12700, 96, 1)]
        // A 10-inch slide in EMU logical units: the product overflows int without a wide intermediate.
        [InlineData("LogicalToEmu", 9144000, Emu.Length, 9144000)]
        [InlineData("PxToLogical", 960, Emu.Length, 9144000)]
        [InlineData("PxToLogical", 0.5, 96, 1)]
        [InlineData("LogicalToPx", 9144000, Emu.Length, 960)]
        [InlineData("InchToLogical", 7.5, Emu.Length, 6858000)]
        public void Converts(string conversion, double value, int dpi, int expected) {
            int actual;
            switch (conversion) {
                case "EmuToLogical":  actual = UnitConverter.EmuToLogical((int)value, dpi); break;
                case "LogicalToEmu":  actual = UnitConverter.LogicalToEmu((int)value, dpi); break;
                case "PxToLogical":   actual = UnitConverter.PxToLogical(value, dpi); break;
                case "LogicalToPx":   actual = UnitConverter.LogicalToPx((int)value, dpi); break;
                default:              actual = UnitConverter.InchToLogical((float)value, dpi); break;
            }
            Assert.Equal(expected, actual);
        }

        [Fact]
        public void PixelsRoundTripThroughLogicalUnits() {
            // The picture document stores pixel sizes as logical units (914400 per inch) and
            // converts them back for resizing; the pixel count must survive the round trip.
            foreach (int px in new[] { 1, 333, 1921, 4000 }) {
                Assert.Equal(px, UnitConverter.LogicalToPx(UnitConverter.PxToLogical(px, Emu.Length), Emu.Length));
            }
        }
    }
}
