/*
 * Distorts Pixels with a Ripple wave. The wave shape is chosen from the effector's own Type enum,
 * and the wavelengths and amplitudes are given per axis.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
    internal sealed class RippleEffector : Effector
    {
        /// <summary>
        /// Public wave choices, which the constructor maps one to one onto Ripple.Type.
        /// </summary>
        public enum Type { Sin, Saw, Triangle, Perlin }

        private Ripple.Type WaveType { get; set; }
        private int XWaveLength { get; set; }
        private int YWaveLength { get; set; }
        private float XAmplitude { get; set; }
        private float YAmplitude { get; set; }


        private RippleEffector(Type waveType, int xWaveLength, int yWaveLength, float xAmplitude, float yAmplitude)
        {
            // A value outside the enum, such as (Type)7, falls to the default branch and becomes
            // Sin.
            switch (waveType)
            {
                case Type.Sin: WaveType = Ripple.Type.Sin; break;
                case Type.Saw: WaveType = Ripple.Type.Saw; break;
                case Type.Triangle: WaveType = Ripple.Type.Triangle; break;
                case Type.Perlin: WaveType = Ripple.Type.Perlin; break;
                default: WaveType = Ripple.Type.Sin; break;
            }

            // Wavelengths and amplitudes are stored unchecked and passed straight to Ripple.
            XWaveLength = xWaveLength;
            YWaveLength = yWaveLength;
            XAmplitude = xAmplitude;
            YAmplitude = yAmplitude;
        }

        public static RippleEffector Create(Type waveType, int xWaveLength, int yWaveLength, float xAmplitude, float yAmplitude)
        {
            return new RippleEffector(waveType, xWaveLength, yWaveLength, xAmplitude, yAmplitude);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // A new Ripple is built for each call and changes pixels in place.
            Ripple.Create(WaveType, XWaveLength, YWaveLength, XAmplitude, YAmplitude).Apply(pixels);
        }
    }
}
