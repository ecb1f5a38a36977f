/*
 * Runs Sketch on an ARGB channel made from the Pixels, using a colour flag, a radius and a clamped
 * gamma, then writes the result back.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class SketchEffector : Effector
    {
        private bool Color { get; set; }
        private int Radius { get; set; } = 5;
        private float GammaVal { get; set; } = 0.25f;

        private SketchEffector(bool color, int radius, float gammaVal)
        {
            Color = color;
            // Radius is kept as given; only the gamma is limited to 0..3. For example, 5 becomes 3
            // and -1 becomes 0.
            Radius = radius;
            GammaVal = gammaVal.Clamp(0f, 3f);
        }

        public static SketchEffector Create(bool color, int radius, float gammaVal)
        {
            return new SketchEffector(color, radius, gammaVal);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            using (var argb = ArgbChannel.Create(pixels))
            {
                Sketch.Create(Color, Radius, GammaVal).Apply(argb);
                // The result is written back inside the using block, before the channel is
                // disposed.
                pixels.Data = argb.ToPixels();
            }
        }
    }

}
