using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Presenter.ImageEffect;
using Talretec.Type;
using Xunit;

namespace Talretec.Tests.ImageEffect
{
    /// <summary>
    /// Talretec.Presenter.ImageEffect, each effect run the way its PictureStyler effector runs it
    /// (012 Service/*Effector.cs), with the values its action passes, on small made-up images.
    /// </summary>
    public class ImageEffectTests
    {
        // Opaque, with every channel varying in both directions.
        static Pixels Pattern(int w, int h)
        {
            var data = new uint[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    data[y * w + x] = Pixels.ToPixel(255, (x * 37 + y * 11) % 256, (x * 5 + y * 23) % 256, (x * x + y * 7) % 256);
            return Pixels.Create(data, w, h, 96, 72);
        }

        static Pixels Fill(int w, int h, Func<int, int, uint> color)
        {
            var data = new uint[w * h];
            for (int i = 0; i < data.Length; i++)
                data[i] = color(i % w, i / w);
            return Pixels.Create(data, w, h, 96, 96);
        }

        // As the ARGB effectors do: channel, effect, then the channel packed back into Data.
        static Pixels Run(Pixels pixels, Action<ArgbChannel> effect)
        {
            using (var channel = ArgbChannel.Create(pixels))
            {
                effect(channel);
                pixels.Data = channel.ToPixels();
            }
            return pixels;
        }

        static int A(uint p) => (int)(p >> 24);
        static int R(uint p) => (int)(p >> 16) & 0xFF;
        static int G(uint p) => (int)(p >> 8) & 0xFF;
        static int B(uint p) => (int)p & 0xFF;
        static float Luma(uint p) => 0.2126f * R(p) + 0.7152f * G(p) + 0.0722f * B(p);

        [Fact]
        public void ChannelsGiveBackThePixelsTheyWereMadeFrom()
        {
            var pixels = Pattern(16, 16);
            Assert.Equal(pixels.Data, ArgbChannel.Create(pixels).ToPixels());
            foreach (var back in new[] { Ycbcr255Channel.Create(pixels).ToPixels(), HslChannel.Create(pixels).ToPixels() })
                for (int i = 0; i < back.Length; i++)
                    foreach (var part in new Func<uint, int>[] { A, R, G, B })
                        Assert.InRange(part(back[i]) - part(pixels.Data[i]), -1, 1);
        }

        static readonly Dictionary<string, Action<ArgbChannel>> GreyEffects = new Dictionary<string, Action<ArgbChannel>>
        {
            { "Grayscale", c => Grayscale.Create().Apply(c) },
            { "BiLevel", c => BiLevel.Create(0.5f).Apply(c) },
            { "Emboss", c => Emboss.Create().Apply(c) },
            { "Sketch", c => Sketch.Create(false, 5, 0.75f).Apply(c) },
        };

        [Theory]
        [InlineData("Grayscale")]
        [InlineData("BiLevel")]
        [InlineData("Emboss")]
        [InlineData("Sketch")]
        public void GreyEffectsGiveEqualRgbAndKeepAlpha(string name)
        {
            var pixels = Pattern(24, 16);
            pixels.Data[5] &= 0x80FFFFFF;
            var before = (uint[])pixels.Data.Clone();
            Run(pixels, GreyEffects[name]);
            for (int i = 0; i < before.Length; i++)
            {
                Assert.True(R(pixels.Data[i]) == G(pixels.Data[i]) && G(pixels.Data[i]) == B(pixels.Data[i]), name + " at " + i);
                Assert.Equal(A(before[i]), A(pixels.Data[i]));
            }
            Assert.NotEqual(before, pixels.Data);
        }

        [Fact]
        public void BiLevelSplitsAtTheThreshold()
        {
            var pixels = Run(Fill(2, 1, (x, y) => x == 0 ? 0xFF707070u : 0xFF909090u), c => BiLevel.Create(0.5f).Apply(c));
            Assert.Equal(new[] { 0xFF000000u, 0xFFFFFFFFu }, pixels.Data);
        }

        [Fact]
        public void InvertTurnsEachValueOverAndTwiceRestores()
        {
            var pixels = Pattern(16, 16);
            var before = (uint[])pixels.Data.Clone();
            Run(pixels, c => Invert.Create().Apply(c));
            Assert.Equal(before[7] ^ 0x00FFFFFFu, pixels.Data[7]);
            Run(pixels, c => Invert.Create().Apply(c));
            Assert.Equal(before, pixels.Data);
        }

        static long NeighbourDifference(Pixels p)
        {
            long sum = 0;
            for (int i = 1; i < p.Data.Length; i++)
                if (i % p.Width != 0)
                    sum += Math.Abs(R(p.Data[i]) - R(p.Data[i - 1])) + Math.Abs(G(p.Data[i]) - G(p.Data[i - 1])) + Math.Abs(B(p.Data[i]) - B(p.Data[i - 1]));
            return sum;
        }

        [Theory]
        [InlineData("StackBlur", true)]   // BlurEffector: radius 5
        [InlineData("UnsharpMask", false)] // SharpenEffector: 2, 2.0, 10
        public void BlurNarrowsAndSharpenWidensNeighbourDifferences(string name, bool narrower)
        {
            var pixels = Pattern(32, 32);
            long before = NeighbourDifference(pixels);
            Run(pixels, c => { if (name == "StackBlur") StackBlur.Create(5).Apply(c); else UnsharpMask.Create(2, 2.0f, 10).Apply(c); });
            Assert.Equal(narrower, NeighbourDifference(pixels) < before);
        }

        [Theory]
        [InlineData("Diffuse")]
        [InlineData("Sphere")]
        [InlineData("Water")]
        [InlineData("Ripple")]
        [InlineData("Swim")]
        [InlineData("Marble")]
        public void DistortionsKeepTheSizeAndMovePixels(string name)
        {
            int w = 64, h = 48;
            var pixels = Pattern(w, h);
            var before = (uint[])pixels.Data.Clone();
            // The values the effectors compute from the image size.
            switch (name)
            {
                case "Diffuse": ((TransformEffect)Diffuse.Create(w * 0.005f)).Apply(pixels); break;
                case "Sphere": ((TransformEffect)Sphere.Create(w * 0.5f, h * 0.5f, w, w, 1.0f, true)).Apply(pixels); break;
                case "Water": Water.Create(w * 0.5f, h * 0.5f, w * 0.25f, 1.5f, w * 0.04f, 0).Apply(pixels); break;
                case "Ripple": Ripple.Create(Ripple.Type.Sin, 15, 15, 5f, 5f).Apply(pixels); break;
                case "Swim": Swim.Create(200, 1, 20, 1, 0, 0).Apply(pixels); break;
                case "Marble": Marble.Create(1f, 15).Apply(pixels); break;
            }
            Assert.Equal(w, pixels.Width);
            Assert.Equal(h, pixels.Height);
            Assert.Equal(before.Length, pixels.Data.Length);
            Assert.True(pixels.Data.Where((p, i) => p != before[i]).Count() > before.Length / 10, name);
            Assert.All(pixels.Data, p => Assert.Equal(255, A(p)));
        }

        [Fact]
        public void RotateSwapsWidthAndHeightAndTurnsBack()
        {
            var source = Pattern(5, 3);
            var turned = RotateCW.Create(source, true);
            Assert.Equal(new[] { 3, 5 }, new[] { turned.Width, turned.Height });
            Assert.Equal(new[] { 72f, 96f }, new[] { turned.WidthDpi, turned.HeightDpi });
            // Clockwise, the bottom-left pixel lands top-left and the top-left one top-right.
            Assert.Equal(source.Data[2 * 5], turned.Data[0]);
            Assert.Equal(source.Data[0], turned.Data[2]);
            Assert.Equal(source.Data, RotateCW.Create(turned, false).Data);
        }

        [Fact]
        public void BorderKeepsTheMaskedInsideCutsTheMaskAndLaysTheBorderOver()
        {
            var pixels = Pattern(20, 20);
            var before = (uint[])pixels.Data.Clone();
            ImageBorder.Create(null, null).Apply(pixels);
            Assert.Equal(before, pixels.Data);

            // 10x10 pictures stretched to 20x20: a red ring about two pixels wide, and a mask
            // taking away the top-left corner (about 6x6 pixels).
            var border = Fill(10, 10, (x, y) => x == 0 || y == 0 || x == 9 || y == 9 ? 0xFFFF0000u : 0u);
            var mask = Fill(10, 10, (x, y) => x < 3 && y < 3 ? 0xFF000000u : 0u);
            ImageBorder.Create(border, mask).Apply(pixels);
            Assert.Equal(20, pixels.Width);
            for (int y = 7; y < 16; y++)
                for (int x = 7; x < 16; x++)
                    Assert.Equal(before[y * 20 + x], pixels.Data[y * 20 + x]);
            Assert.Equal(0xFFFF0000u, pixels.Data[19 * 20 + 10]);
            Assert.Equal(0u, pixels.Data[3 * 20 + 3] >> 24);
        }

        [Fact]
        public void AutoWhiteBalanceStretchesACastChannelToTheFullRange()
        {
            var pixels = Run(Fill(16, 16, (x, y) => Pixels.ToPixel(255, 100 + x * 3, x * 16, y * 16)), c => AutoWhiteBalance.Create().Apply(c));
            Assert.Equal(0, pixels.Data.Min(R));
            Assert.Equal(255, pixels.Data.Max(R));
        }

        [Theory]
        [InlineData(5000f, true)]  // Warm
        [InlineData(8000f, false)] // Cold
        public void ColorTemperatureWarmsBelowDaylightAndCoolsAbove(float kelvin, bool warmer)
        {
            var pixels = Run(Fill(2, 2, (x, y) => 0xFF808080u), c => ColorTemperature.Create(kelvin).Apply(c));
            Assert.Equal(warmer, R(pixels.Data[0]) > B(pixels.Data[0]));
            Assert.NotEqual(R(pixels.Data[0]), B(pixels.Data[0]));
            Assert.InRange(Luma(pixels.Data[0]), 126, 130);
        }

        [Theory]
        [InlineData(-0.1f, 0f)] // Dark
        [InlineData(0.1f, 0f)]  // Bright
        [InlineData(0f, -0.1f)] // DecreaseContrast
        [InlineData(0f, 0.1f)]  // IncreaseContrast
        public void BrightnessShiftsAndContrastSpreadsTheLevels(float brightness, float contrast)
        {
            var pixels = Run(Fill(2, 1, (x, y) => x == 0 ? 0xFF404040u : 0xFFC0C0C0u), c => BrightnessContrast.Create(brightness, contrast).Apply(c));
            int low = R(pixels.Data[0]), high = R(pixels.Data[1]);
            Assert.Equal(Math.Sign(brightness), Math.Sign((low + high) / 2 - 128));
            Assert.Equal(Math.Sign(contrast), Math.Sign(high - low - 128));
        }

        [Theory]
        [InlineData(-0.1f)] // DecreaseSaturation
        [InlineData(0.1f)]  // IncreaseSaturation
        public void SaturationMovesColoursFromOrTowardsGrey(float saturation)
        {
            var pixels = Fill(1, 1, (x, y) => Pixels.ToPixel(255, 200, 100, 50));
            var channel = HslChannel.Create(pixels);
            Hsl.Create(Degree.Create(0f), saturation, 0f).Apply(channel);
            pixels.Data = channel.ToPixels();
            uint p = pixels.Data[0];
            Assert.Equal(Math.Sign(saturation), Math.Sign(R(p) - B(p) - 150));
            Assert.True(R(p) > G(p) && G(p) > B(p));
        }

        [Fact]
        public void SepiaDuotoneMapsBlackToDarkAndWhiteToBright()
        {
            var pixels = Run(Fill(3, 1, (x, y) => new[] { 0xFF000000u, 0xFFFFFFFFu, 0x80FFFFFFu }[x]),
                c => Duotone.Create(Pixels.ToPixel(255, 0, 0, 0), Pixels.ToPixel(255, 245, 229, 208)).Apply(c));
            Assert.Equal(new[] { 0xFF000000u, Pixels.ToPixel(255, 245, 229, 208), Pixels.ToPixel(0x80, 245, 229, 208) }, pixels.Data);
        }

        [Theory]
        [InlineData(WhiteGlow.eType.Add)]
        [InlineData(WhiteGlow.eType.Screen)]
        [InlineData(WhiteGlow.eType.Overlay)]
        [InlineData(WhiteGlow.eType.SoftLighten)]
        public void WhiteGlowBrightensLightAreas(WhiteGlow.eType type)
        {
            var pixels = Run(Fill(8, 8, (x, y) => 0xFFB4B4B4u), c => WhiteGlow.Create(type, 30, 0.3f).Apply(c));
            Assert.All(pixels.Data, p => Assert.InRange(R(p), 0xB5, 0xB4 + (int)(0.3 * 0xB4) + 1));
        }

        [Fact]
        public void PosterLeavesAtMostLevelBrightnesses()
        {
            var channel = Ycbcr255Channel.Create(Pattern(32, 32));
            Poster.Create(5).Apply(channel);
            Assert.InRange(channel.Y.Distinct().Count(), 2, 5);
        }

        [Fact]
        public void MosaicFillsEachCellWithOneColour()
        {
            // 0.012 of 250 px gives square 3x3 cells.
            var pixels = Run(Pattern(250, 12), c => Mosaic.Create(0.012f, 0.012f, true).Apply(c));
            for (int y = 0; y < 12; y++)
                for (int x = 0; x < 249; x++)
                    Assert.Equal(pixels.Data[(y / 3 * 3) * 250 + x / 3 * 3], pixels.Data[y * 250 + x]);
            Assert.NotEqual(pixels.Data[0], pixels.Data[3]);
        }

        [Fact]
        public void RomoKeepsTheMiddleAndDarkensTheCorners()
        {
            var pixels = Run(Fill(20, 20, (x, y) => 0xFFC8C8C8u), c => Romo.Create(0.3f, 0.7f).Apply(c));
            Assert.Equal(0xFFC8C8C8u, pixels.Data[10 * 20 + 10]);
            Assert.InRange(R(pixels.Data[0]), 0xC8 * 0.3 - 1, 0xC8 * 0.5);
        }

        [Fact]
        public void FilmGrainShiftsAboutDensityOfThePixelsByTheSameGreyOffset()
        {
            var pixels = Run(Fill(40, 40, (x, y) => 0xFF808080u), c => FilmGrain.Create(30f, 0.2f).Apply(c));
            var changed = pixels.Data.Where(p => p != 0xFF808080u).ToList();
            Assert.InRange(changed.Count, 1600 * 0.15, 1600 * 0.25);
            Assert.All(changed, p => { Assert.True(R(p) == G(p) && G(p) == B(p)); Assert.InRange(R(p), 128 - 77, 128 + 77); });
        }

        [Fact]
        public void OilRemovesASpeckInsideAFlatStroke()
        {
            var channel = Ycbcr255Channel.Create(Fill(9, 9, (x, y) => x == 4 && y == 4 ? 0xFFFFFFFFu : 0xFF204060u));
            Oil.Create(32, 1).Apply(channel);
            var pixels = Fill(9, 9, (x, y) => 0u);
            pixels.Data = channel.ToPixels();
            Assert.All(pixels.Data, p => Assert.InRange((int)R(p) - 0x20 + G(p) - 0x40 + B(p) - 0x60, -3, 3));
        }

        [Theory]
        [InlineData(false)] // SketchAction: false, 5, 0.75
        [InlineData(true)]  // ColorSketchAction: true, 10, 0.75
        public void SketchDrawsEdgesDarkerThanFlatAreas(bool color)
        {
            var pixels = Run(Fill(60, 4, (x, y) => x < 30 ? Pixels.ToPixel(255, 120, 60, 40) : 0xFFF0F0F0u), c => Sketch.Create(color, color ? 10 : 5, 0.75f).Apply(c));
            Assert.True(Luma(pixels.Data[60 + 29]) < Luma(pixels.Data[60]) - 10);
        }

        [Theory]
        [InlineData(Smear.eType.Line, 0.75f, 30, 135f)]
        [InlineData(Smear.eType.Cross, 0.75f, 30, 0f)]
        [InlineData(Smear.eType.CrossHatch, 0.75f, 30, 0f)]
        [InlineData(Smear.eType.Rect, 0.5f, 10, 0f)]
        public void SmearPaintsStrokesInTheImagesOwnColours(Smear.eType type, float density, int distance, float angle)
        {
            var pixels = Pattern(40, 40);
            var before = (uint[])pixels.Data.Clone();
            Run(pixels, c => Smear.Create(type, density, distance, 0.5f, Degree.Create(angle), false).Apply(c));
            Assert.True(pixels.Data.Where((p, i) => p != before[i]).Count() > 400);
            foreach (var part in new Func<uint, int>[] { A, R, G, B })
                Assert.All(pixels.Data, p => Assert.InRange(part(p), before.Min(part), before.Max(part)));
        }
    }
}
