/*
 * Sharpens pixels in place with an unsharp mask over an ARGB channel, writing the channel's output
 * back to pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class SharpenEffector : DataLogic.Effector
    {
        #region Constructor
        private SharpenEffector()
        {
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                // All three mask arguments (2, 2.0f, 10) are fixed; callers cannot tune
                // sharpening.
                Presenter.ImageEffect.UnsharpMask.Create(2, 2.0f, 10).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static SharpenEffector Create()
        {
            return new SharpenEffector();
        }
        #endregion
    }
}
