/*
 * Applies the Romo effect in place over an ARGB channel, with a centre and an opacity that are
 * each clamped to [0, 1] at construction.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class RomoEffector : DataLogic.Effector
    {
        #region Member Variable
        /// <summary>
        /// The 0.3 and 0.7 initializers are always overwritten by the constructor.
        /// </summary>
        private float Center = 0.3f;
        private float Opacity = 0.7f;
        #endregion

        #region Constructor
        private RomoEffector(float center, float opacity)
        {
            // Clamping example: Create(1.4f, -0.2f) stores centre 1.0 and opacity 0.0.
            this.Center = Talretec.Util.MathUtil.Clamp(center, 0.0f, 1.0f);
            this.Opacity = Talretec.Util.MathUtil.Clamp(opacity, 0.0f, 1.0f);
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.Romo.Create(Center, Opacity).Apply(channel);
                // The channel's output replaces pixels.Data before disposal.
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static RomoEffector Create(float center, float opacity)
        {
            return new RomoEffector(center, opacity);
        }
        #endregion
    }
}
