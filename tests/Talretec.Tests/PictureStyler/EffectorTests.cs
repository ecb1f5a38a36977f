/*
 * Runs each effector from PictureStyler.Service on small generated images (Pattern and Fill,
 * imported from ImageEffectTests) and checks what the result must show rather than exact pixels:
 * equal channels, kept alpha, how many pixels changed, or where levels land. For WhiteGlow and
 * Smear the effector's output is also compared with the matching Presenter.ImageEffect class run
 * directly on an ArgbChannel, so the effector must add nothing of its own. Effectors change the
 * buffer in place, so any test that compares against the input clones Data before applying.
 */
using System;
using System.Linq;
using Talretec.PictureStyler.DataLogic;
using Talretec.PictureStyler.Service;
using Talretec.Presenter.ImageEffect;
using Talretec.Type;
using Xunit;
using static Talretec.Tests.ImageEffect.ImageEffectTests;

namespace Talretec.Tests.PictureStyler
{
    /// <summary>
    /// Each PictureStyler effect job run through the program's own effector (012 Service/*Effector.cs),
    /// with the values its action passes, on small made-up images. (BorderEffectEffector and
    /// ApplyStickerEffector load or draw with WPF and are not run here.)
    /// </summary>
    public class EffectorTests
    {
        /// <summary>
        /// Returns the same object it was given, already changed, so a test can write
        /// Apply(Fill(...), effector).Data in one expression.
        /// </summary>
        static Pixels Apply(Pixels pixels, Effector effector)
        {
            effector.Apply(pixels);
            return pixels;
        }

        /// <summary>
        /// Pixels are 0xAARRGGBB: 0xFF707070 gives A = 255 and R = G = B = 0x70 = 112. A needs no
        /// mask because a uint shifted right by 24 keeps only eight bits.
        /// </summary>
        static int A(uint p) => (int)(p >> 24);
        static int R(uint p) => (int)(p >> 16) & 0xFF;
        static int G(uint p) => (int)(p >> 8) & 0xFF;
        static int B(uint p) => (int)p & 0xFF;
        /// <summary>
        /// The weights sum to 1, so a grey pixel's luma equals its channel value: 0xFF808080 gives
        /// 128.
        /// </summary>
        static float Luma(uint p) => 0.2126f * R(p) + 0.7152f * G(p) + 0.0722f * B(p);

        /// <summary>
        /// Any name other than "Grayscale" gives Emboss; the theory only passes these two.
        /// </summary>
        static Effector Grey(string name)
        {
            switch (name)
            {
                case "Grayscale": return GrayscaleEffector.Create();
                default: return EmbossEffector.Create();
            }
        }

        [Theory]
        [InlineData("Grayscale")]
        [InlineData("Emboss")]
        public void GreyEffectsGiveEqualRgbAndKeepAlpha(string name)
        {
            var pixels = Pattern(24, 16);
            // Masking the alpha byte with 0x80 gives pixel 5 a different alpha (0xFF becomes
            // 0x80), so the alpha check below covers more than one value.
            pixels.Data[5] &= 0x80FFFFFF;
            var before = (uint[])pixels.Data.Clone();
            Apply(pixels, Grey(name));
            for (int i = 0; i < before.Length; i++)
            {
                Assert.True(R(pixels.Data[i]) == G(pixels.Data[i]) && G(pixels.Data[i]) == B(pixels.Data[i]), name + " at " + i);
                Assert.Equal(A(before[i]), A(pixels.Data[i]));
            }
            // Equal R, G and B alone would also pass if the effector did nothing to an already
            // grey image; this requires an actual change.
            Assert.NotEqual(before, pixels.Data);
        }

        [Fact]
        public void BiLevelSplitsAtTheMiddle()
        {
            // 0x70 (112) and 0x90 (144) lie on either side of 128, so splitting at the middle
            // sends the first to black and the second to white.
            var pixels = Apply(Fill(2, 1, (x, y) => x == 0 ? 0xFF707070u : 0xFF909090u), BiLevelEffector.Create());
            Assert.Equal(new[] { 0xFF000000u, 0xFFFFFFFFu }, pixels.Data);
        }

        [Fact]
        public void InvertTurnsEachValueOverAndTwiceRestores()
        {
            var pixels = Pattern(16, 16);
            var before = (uint[])pixels.Data.Clone();
            Apply(pixels, InvertEffector.Create());
            // XOR with 0x00FFFFFF turns each colour byte into 255 minus itself and leaves alpha,
            // e.g. 0xFF102030 becomes 0xFFEFDFCF; doing it twice gives the input back.
            Assert.Equal(before[7] ^ 0x00FFFFFFu, pixels.Data[7]);
            Apply(pixels, InvertEffector.Create());
            Assert.Equal(before, pixels.Data);
        }

        /// <summary>
        /// Sums the absolute R, G and B differences between horizontal neighbours. The i % Width
        /// check skips the first pixel of each row, so a row's first pixel is never compared with
        /// the last pixel of the row above (with Width 32, i = 32 is skipped).
        /// </summary>
        static long NeighbourDifference(Pixels p)
        {
            long sum = 0;
            for (int i = 1; i < p.Data.Length; i++)
                if (i % p.Width != 0)
                    sum += Math.Abs(R(p.Data[i]) - R(p.Data[i - 1])) + Math.Abs(G(p.Data[i]) - G(p.Data[i - 1])) + Math.Abs(B(p.Data[i]) - B(p.Data[i - 1]));
            return sum;
        }

        [Theory]
        [InlineData(true)]  // BlurAction: BlurEffector(5)
        [InlineData(false)] // SharpenAction: SharpenEffector
        public void BlurNarrowsAndSharpenWidensNeighbourDifferences(bool blur)
        {
            var pixels = Pattern(32, 32);
            long before = NeighbourDifference(pixels);
            Apply(pixels, blur ? (Effector)BlurEffector.Create(5) : SharpenEffector.Create());
            // Blur must lower the sum; for sharpen the assert expects false, so the sum must not
            // drop.
            Assert.Equal(blur, NeighbourDifference(pixels) < before);
        }

        [Theory]
        [InlineData("Diffuse")]
        [InlineData("Sphere")]
        [InlineData("Water")]
        [InlineData("Ripple")]
        [InlineData("Swim")]
        [InlineData("Marble")]
        public void DistortionsMovePixelsAndKeepAlpha(string name)
        {
            int w = 64, h = 48;
            var pixels = Pattern(w, h);
            var before = (uint[])pixels.Data.Clone();
            // The values each action passes.
            switch (name)
            {
                case "Diffuse": Apply(pixels, DiffuseEffector.Create(0.005f)); break;
                case "Sphere": Apply(pixels, SphereEffector.Create(0.5f)); break;
                case "Water": Apply(pixels, WaterEffector.Create(0.5f, 0.5f, 0.25f, 1.5f, 0.04f, 0)); break;
                case "Ripple": Apply(pixels, RippleEffector.Create(RippleEffector.Type.Sin, 15, 15, 5f, 5f)); break;
                case "Swim": Apply(pixels, SwimEffector.Create(200, 1, 20, 1, 0, 0)); break;
                case "Marble": Apply(pixels, MarbleEffector.Create(1f, 15)); break;
            }
            // More than a tenth must move: of 64 * 48 = 3072 pixels, over 307.
            Assert.True(pixels.Data.Where((p, i) => p != before[i]).Count() > before.Length / 10, name);
            // All pixels must still be opaque afterwards.
            Assert.All(pixels.Data, p => Assert.Equal(255, A(p)));
        }

        [Fact]
        public void RotateSwapsWidthAndHeightAndTurnsBack()
        {
            var source = Pattern(5, 3);
            // Unlike Apply, Create(Pixels) returns a new picture; true turns clockwise and false
            // turns back.
            var turned = RotateCWEffector.Create(true).Create(source);
            Assert.Equal(new[] { 3, 5 }, new[] { turned.Width, turned.Height });
            Assert.Equal(new[] { 72f, 96f }, new[] { turned.WidthDpi, turned.HeightDpi });
            // Clockwise, the bottom-left pixel lands top-left and the top-left one top-right.
            Assert.Equal(source.Data[2 * 5], turned.Data[0]);
            Assert.Equal(source.Data[0], turned.Data[2]);
            // The reverse turn must restore every pixel exactly, so the two directions are
            // inverses.
            Assert.Equal(source.Data, RotateCWEffector.Create(false).Create(turned).Data);
        }

        [Fact]
        public void AutoWhiteBalanceStretchesACastChannelToTheFullRange()
        {
            // Red runs only from 100 to 145 (100 + x * 3 for x from 0 to 15) while green and blue
            // span 0 to 240, so red is the cast channel the balance must stretch to 0..255.
            var pixels = Apply(Fill(16, 16, (x, y) => Pixels.ToPixel(255, 100 + x * 3, x * 16, y * 16)), AutoWhiteBalanceEffector.Create());
            Assert.Equal(0, pixels.Data.Min(R));
            Assert.Equal(255, pixels.Data.Max(R));
        }

        [Theory]
        [InlineData(5000f, true)]  // Warm
        [InlineData(8000f, false)] // Cold
        public void ColorTemperatureWarmsBelowDaylightAndCoolsAbove(float kelvin, bool warmer)
        {
            // Mid grey 0x80 starts with R equal to B, so any tint shows as R above or below B.
            var pixels = Apply(Fill(2, 2, (x, y) => 0xFF808080u), ColorTemperatureEffector.Create(kelvin));
            Assert.Equal(warmer, R(pixels.Data[0]) > B(pixels.Data[0]));
            Assert.NotEqual(R(pixels.Data[0]), B(pixels.Data[0]));
            // Luma must stay within about two steps of 128, so the tint may shift colour but not
            // overall brightness.
            Assert.InRange(Luma(pixels.Data[0]), 126, 130);
        }

        [Theory]
        [InlineData(-0.1f, 0f)] // Dark
        [InlineData(0f, -0.1f)] // DecreaseContrast
        public void BrightnessShiftsAndContrastSpreadsTheLevels(float brightness, float contrast)
        {
            // The levels 64 and 192 average 128 and lie 128 apart.
            var pixels = Apply(Fill(2, 1, (x, y) => x == 0 ? 0xFF404040u : 0xFFC0C0C0u), BrightnessContrastEffector.Create(brightness, contrast));
            int low = R(pixels.Data[0]), high = R(pixels.Data[1]);
            // With brightness 0, Math.Sign must be 0, so the midpoint must stay exactly 128; each
            // case checks that one setting moves and the other leaves its measure unchanged.
            Assert.Equal(Math.Sign(brightness), Math.Sign((low + high) / 2 - 128));
            // With contrast 0 the gap must stay exactly 128; with -0.1 it must shrink.
            Assert.Equal(Math.Sign(contrast), Math.Sign(high - low - 128));
        }

        [Theory]
        [InlineData(-0.1f)] // DecreaseSaturation
        public void SaturationMovesColoursFromOrTowardsGrey(float saturation)
        {
            // The input (200, 100, 50) has R - B = 150; lower saturation must narrow that gap
            // below 150.
            uint p = Apply(Fill(1, 1, (x, y) => Pixels.ToPixel(255, 200, 100, 50)), SaturationEffector.Create(saturation)).Data[0];
            Assert.Equal(Math.Sign(saturation), Math.Sign(R(p) - B(p) - 150));
            // The hue order R > G > B must survive.
            Assert.True(R(p) > G(p) && G(p) > B(p));
        }

        [Fact]
        public void SepiaDuotoneMapsBlackToDarkAndWhiteToBright()
        {
            // SepiaActor's DuotoneAction colours.
            var pixels = Apply(Fill(3, 1, (x, y) => new[] { 0xFF000000u, 0xFFFFFFFFu, 0x80FFFFFFu }[x]),
                DuotoneEffector.Create(Pixels.ToPixel(255, 0, 0, 0), Pixels.ToPixel(255, 245, 229, 208)));
            // Half-transparent white maps to the bright colour with its alpha 0x80 kept.
            Assert.Equal(new[] { 0xFF000000u, Pixels.ToPixel(255, 245, 229, 208), Pixels.ToPixel(0x80, 245, 229, 208) }, pixels.Data);
        }

        [Theory]
        [InlineData((int)WhiteGlowEffector.eType.Add, WhiteGlow.eType.Add)]
        [InlineData((int)WhiteGlowEffector.eType.Screen, WhiteGlow.eType.Screen)]
        [InlineData((int)WhiteGlowEffector.eType.Overlay, WhiteGlow.eType.Overlay)]
        [InlineData((int)WhiteGlowEffector.eType.SoftLighten, WhiteGlow.eType.SoftLighten)]
        public void WhiteGlowBrightensLightAreasInItsOwnBlendMode(int type, WhiteGlow.eType blend)
        {
            // The enum values pass through int because the theory's data gives the effector's type
            // as its number.
            var pixels = Apply(Pattern(16, 16), WhiteGlowEffector.Create((WhiteGlowEffector.eType)type, 30, 0.3f));
            var expected = Pattern(16, 16);
            using (var channel = ArgbChannel.Create(expected))
            {
                WhiteGlow.Create(blend, 30, 0.3f).Apply(channel);
                // ToPixels writes the channel's result back, and it becomes the expected buffer.
                expected.Data = channel.ToPixels();
            }
            Assert.Equal(expected.Data, pixels.Data);
            var light = Apply(Fill(8, 8, (x, y) => 0xFFB4B4B4u), WhiteGlowEffector.Create((WhiteGlowEffector.eType)type, 30, 0.3f));
            // A light grey of 0xB4 (180) must brighten by at least one step and by no more than
            // 180 + 54 + 1 = 235.
            Assert.All(light.Data, p => Assert.InRange(R(p), 0xB5, 0xB4 + (int)(0.3 * 0xB4) + 1));
        }

        [Fact]
        public void PosterLeavesAtMostFiveGreyLevels()
        {
            // Columns hold greys x * 4, from 0 to 252. Dividing luma by 8 before rounding groups a
            // level with a neighbour one step off: 127 and 128 both give 16.
            var pixels = Apply(Fill(64, 4, (x, y) => Pixels.ToPixel(255, x * 4, x * 4, x * 4)), PosterEffector.Create(5));
            // Rounding through YCbCr may leave a level one step off (127 for 128).
            Assert.InRange(pixels.Data.Select(p => Math.Round(Luma(p) / 8)).Distinct().Count(), 2, 5);
        }

        [Fact]
        public void MosaicFillsEachCellWithOneColour()
        {
            // 0.012 of 250 px gives square 3x3 cells.
            var pixels = Apply(Pattern(250, 12), MosaicEffector.Create(0.012f, 0.012f, true));
            // x stops before 249: 83 full cells cover columns 0 to 248. The expected index is the
            // top-left pixel of the cell, e.g. (y 5, x 7) gives row 3, column 6.
            for (int y = 0; y < 12; y++)
                for (int x = 0; x < 249; x++)
                    Assert.Equal(pixels.Data[(y / 3 * 3) * 250 + x / 3 * 3], pixels.Data[y * 250 + x]);
            // Neighbouring cells must differ, so a single colour over the whole image does not
            // pass.
            Assert.NotEqual(pixels.Data[0], pixels.Data[3]);
        }

        [Fact]
        public void RomoKeepsTheMiddleAndDarkensTheCorners()
        {
            var pixels = Apply(Fill(20, 20, (x, y) => 0xFFC8C8C8u), RomoEffector.Create(0.3f, 0.7f));
            // The centre pixel (10, 10) keeps its exact value.
            Assert.Equal(0xFFC8C8C8u, pixels.Data[10 * 20 + 10]);
            // The corner must fall to between 0.3 and 0.5 of 200, that is 59 to 100.
            Assert.InRange(R(pixels.Data[0]), 0xC8 * 0.3 - 1, 0xC8 * 0.5);
        }

        [Fact]
        public void FilmGrainShiftsAboutDensityOfThePixelsByTheSameGreyOffset()
        {
            // 1600 grey pixels; about a fifth should change, so the accepted range is 240 to 400.
            var pixels = Apply(Fill(40, 40, (x, y) => 0xFF808080u), FilmGrainEffector.Create(30f, 0.2f));
            var changed = pixels.Data.Where(p => p != 0xFF808080u).ToList();
            Assert.InRange(changed.Count, 1600 * 0.15, 1600 * 0.25);
            // A changed pixel stays grey and within 51 to 205.
            Assert.All(changed, p => { Assert.True(R(p) == G(p) && G(p) == B(p)); Assert.InRange(R(p), 128 - 77, 128 + 77); });
        }

        [Fact]
        public void OilRemovesASpeckInsideAFlatStrokeEvenWithARadiusBelowOne()
        {
            // OilAction passes the layer width / 250 as radius, which is 0 for small pictures; the
            // effector keeps it at 1 or more.
            var pixels = Apply(Fill(9, 9, (x, y) => x == 4 && y == 4 ? 0xFFFFFFFFu : 0xFF204060u), OilEffector.Create(32, 0));
            // The signed sum of the channel differences from the flat colour (0x20, 0x40, 0x60)
            // must be within 3 for every pixel, including the white speck at (4, 4).
            Assert.All(pixels.Data, p => Assert.InRange((int)R(p) - 0x20 + G(p) - 0x40 + B(p) - 0x60, -3, 3));
        }

        [Theory]
        [InlineData(false)] // SketchAction: false, 5, 0.75
        [InlineData(true)]  // ColorSketchAction: true, 10, 0.75
        public void SketchDrawsEdgesDarkerThanFlatAreas(bool color)
        {
            // The left 30 columns are brown, the right 30 near white, so column 29 sits on the
            // edge.
            var pixels = Apply(Fill(60, 4, (x, y) => x < 30 ? Pixels.ToPixel(255, 120, 60, 40) : 0xFFF0F0F0u), SketchEffector.Create(color, color ? 10 : 5, 0.75f));
            // The edge pixel (29, row 1) must be over 10 luma darker than the flat pixel (0, row
            // 1) of the same colour.
            Assert.True(Luma(pixels.Data[60 + 29]) < Luma(pixels.Data[60]) - 10);
        }

        [Theory]
        [InlineData((int)SmearEffector.eType.Line, Smear.eType.Line, 0.75f, 30, 135f)]
        [InlineData((int)SmearEffector.eType.Cross, Smear.eType.Cross, 0.75f, 30, 0f)]
        [InlineData((int)SmearEffector.eType.CrossHatch, Smear.eType.CrossHatch, 0.75f, 30, 0f)]
        [InlineData((int)SmearEffector.eType.Rect, Smear.eType.Rect, 0.5f, 10, 0f)]
        public void SmearPaintsStrokesOfItsOwnKindInTheImagesColours(int type, Smear.eType kind, float density, int distance, float angle)
        {
            var pixels = Pattern(40, 40);
            var before = (uint[])pixels.Data.Clone();
            Apply(pixels, SmearEffector.Create((SmearEffector.eType)type, density, distance, 0.5f, Degree.Create(angle), false));
            // More than 400 of the 1600 pixels must change, a quarter of the image.
            Assert.True(pixels.Data.Where((p, i) => p != before[i]).Count() > 400);
            // Each channel must stay within the source's own minimum and maximum, so strokes only
            // reuse the image's colours.
            foreach (var part in new Func<uint, int>[] { A, R, G, B })
                Assert.All(pixels.Data, p => Assert.InRange(part(p), before.Min(part), before.Max(part)));

            var expected = Pattern(40, 40);
            using (var channel = ArgbChannel.Create(expected))
            {
                Smear.Create(kind, density, distance, 0.5f, Degree.Create(angle), false).Apply(channel);
                expected.Data = channel.ToPixels();
            }
            // The effector must give exactly what Smear gives on the same pattern with the same
            // settings.
            Assert.Equal(expected.Data, pixels.Data);
        }
    }
}
