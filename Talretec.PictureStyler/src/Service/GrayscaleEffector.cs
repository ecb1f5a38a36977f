/*
 * Turns pixels grey in place. An ARGB channel is built from them, the Grayscale effect runs on it,
 * and the channel's output replaces pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class GrayscaleEffector : DataLogic.Effector
    {
        #region Constructor
        private GrayscaleEffector()
        {
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The using block disposes the channel once its result has been stored.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.Grayscale.Create().Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static GrayscaleEffector Create()
        {
            return new GrayscaleEffector();
        }
        #endregion
    }
}
