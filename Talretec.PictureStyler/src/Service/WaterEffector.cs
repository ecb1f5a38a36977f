/*
 * Runs Water on Pixels after turning the stored ratios of the image size into a centre, a radius
 * and a wavelength in pixels.
 */
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter.ImageEffect;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class WaterEffector : Effector
    {
        private float CenterXRatio { get; set; } = 0.5f;
        private float CenterYRatio { get; set; } = 0.5f;
        private float RadiusRatio { get; set; } = 0.25f;
        private float Amplitude { get; set; } = 1.5f;
        private float WaveLengthRatio { get; set; } = 0.04f;
        private float Phase { get; set; }

        private WaterEffector(float centerXRatio, float centerYRatio, float radiusRatio, float amplitude,
            float waveLengthRatio, float phase)
        {
            // The centre and radius ratios are clamped to 0..1. Amplitude, wavelength ratio and
            // phase are kept as given.
            CenterXRatio = centerXRatio.Clamp(0, 1);
            CenterYRatio = centerYRatio.Clamp(0, 1);
            RadiusRatio = radiusRatio.Clamp(0, 1);
            Amplitude = amplitude;
            WaveLengthRatio = waveLengthRatio;
            Phase = phase;
        }

        public static WaterEffector Create(float centerXRatio, float centerYRatio, float radiusRatio, float amplitude,
                                        float waveLengthRatio, float phase)
        {
            return new WaterEffector(centerXRatio, centerYRatio, radiusRatio, amplitude, waveLengthRatio, phase);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // Example: an 800x600 image with ratio 0.25 gives the larger of 200 and 150, so r is
            // 200.
            var r = MathUtil.Max(pixels.Width * RadiusRatio, pixels.Height * RadiusRatio);
            // A zero radius, which comes from a ratio of 0 or a zero-size image, skips the effect.
            if (r == 0f)
                return;

            // With ratios 0.5, 0.5 and 0.04 on an 800x600 image, Water gets centre (400, 300) and
            // wavelength 32.
            Water.Create(pixels.Width * CenterXRatio, pixels.Height * CenterYRatio, r, Amplitude, pixels.Width * WaveLengthRatio, Phase).Apply(pixels);
        }
    }
}
