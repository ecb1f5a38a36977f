/*
 * Shifts the colour temperature of pixels in place. It hands a Kelvin value to the
 * ColorTemperature effect over an ARGB channel and stores the result in pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class ColorTemperatureEffector : DataLogic.Effector
    {
        #region Member Variable
        private float kelvin;
        /// <summary>
        /// The setter clamps to 1000–20000 Kelvin, so Create(500) uses 1000 and Create(25000) uses
        /// 20000; the constructor goes through this setter.
        /// </summary>
        private float Kelvin
        {
            get
            {
                return kelvin;
            }
            set
            {
                kelvin = Talretec.Util.MathUtil.Clamp(value, 1000.0f, 20000.0f);
            }
        }
        #endregion

        #region Constructor
        private ColorTemperatureEffector(float kelvin)
        {
            this.Kelvin = kelvin;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The channel is disposed after the result is copied into pixels.Data.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.ColorTemperature.Create(this.Kelvin).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static ColorTemperatureEffector Create(float kelvin)
        {
            return new ColorTemperatureEffector(kelvin);
        }
        #endregion
    }
}
