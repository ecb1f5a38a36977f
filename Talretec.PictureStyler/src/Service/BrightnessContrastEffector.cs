/*
 * Adjusts brightness and contrast in place. Both values are clamped on assignment, then passed to
 * the BrightnessContrast effect over an ARGB channel whose output replaces pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class BrightnessContrastEffector : DataLogic.Effector
    {
        #region Member Variable
        private float brightness;
        /// <summary>
        /// Clamped to [-1, 1] by the setter. The constructor assigns through it, so Create(1.5f,
        /// -2.0f) stores brightness 1.0 and contrast -1.0.
        /// </summary>
        private float Brightness
        {
            get
            {
                return brightness;
            }
            set
            {
                brightness = Talretec.Util.MathUtil.Clamp(value, -1.0f, 1.0f);
            }
        }
        private float contrast;
        /// <summary>
        /// Same [-1, 1] clamp as Brightness; a value already in range, such as 0.25, is kept
        /// unchanged.
        /// </summary>
        private float Contrast
        {
            get
            {
                return contrast;
            }
            set
            {
                contrast = Talretec.Util.MathUtil.Clamp(value, -1.0f, 1.0f);
            }
        }
        #endregion

        #region Constructor
        private BrightnessContrastEffector(float brightness, float contrast)
        {
            this.Brightness = brightness;
            this.Contrast = contrast;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // Both clamped values reach the effect together, so one call applies both adjustments.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.BrightnessContrast.Create(this.Brightness, this.Contrast).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static BrightnessContrastEffector Create(float brightness, float contrast)
        {
            return new BrightnessContrastEffector(brightness, contrast);
        }
        #endregion
    }
}
