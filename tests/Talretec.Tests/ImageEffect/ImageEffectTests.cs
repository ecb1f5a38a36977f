using System;
using Talretec.Presenter.ImageEffect;
using Talretec.Type;
using Xunit;

namespace Talretec.Tests.ImageEffect
{
    /// <summary>
    /// The Talretec.Presenter.ImageEffect part that no PictureStyler effector runs under Mono: the
    /// border (BorderEffectEffector loads its images with WPF). The effects
    /// themselves are tested through the program's effectors in PictureStyler/EffectorTests.cs.
    /// </summary>
    public class ImageEffectTests
    {
        // Opaque, with every channel varying in both directions.
        internal static Pixels Pattern(int w, int h)
        {
            var data = new uint[w * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    data[y * w + x] = Pixels.ToPixel(255, (x * 37 + y * 11) % 256, (x * 5 + y * 23) % 256, (x * x + y * 7) % 256);
            return Pixels.Create(data, w, h, 96, 72);
        }

        internal static Pixels Fill(int w, int h, Func<int, int, uint> color)
        {
            var data = new uint[w * h];
            for (int i = 0; i < data.Length; i++)
                data[i] = color(i % w, i / w);
            return Pixels.Create(data, w, h, 96, 96);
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
            for (int y = 7; y < 16; y++)
                for (int x = 7; x < 16; x++)
                    Assert.Equal(before[y * 20 + x], pixels.Data[y * 20 + x]);
            Assert.Equal(0xFFFF0000u, pixels.Data[19 * 20 + 10]);
            Assert.Equal(0u, pixels.Data[3 * 20 + 3] >> 24);
        }
    }
}
