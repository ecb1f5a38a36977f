/*
 * Changes saturation in place. The pixels are converted to an HSL channel, and the Hsl effect is
 * applied with 0 degrees as its first argument, the clamped saturation, and 0.0 as its last
 * argument. The result then replaces pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class SaturationEffector : DataLogic.Effector
    {
        #region Member Variable
        private float saturation;
        /// <summary>
        /// Clamped to [-1, 1] by the setter, so Create(-3.0f) stores -1.0.
        /// </summary>
        private float Saturation
        {
            get
            {
                return saturation;
            }
            set
            {
                saturation = Talretec.Util.MathUtil.Clamp(value, -1.0f, 1.0f);
            }
        }
        #endregion

        #region Constructor
        private SaturationEffector(float saturation)
        {
            this.Saturation = saturation;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            var channel = Presenter.ImageEffect.HslChannel.Create(pixels);
            Presenter.ImageEffect.Hsl.Create(Degree.Create(0.0f), this.Saturation, 0.0f).Apply(channel);
            pixels.Data = channel.ToPixels();
        }
        #endregion

        #region Static Create Method
        public static SaturationEffector Create(float saturation)
        {
            return new SaturationEffector(saturation);
        }
        #endregion
    }
}
