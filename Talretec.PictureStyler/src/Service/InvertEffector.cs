/*
 * Inverts the image in place by running the Invert effect over an ARGB channel made from the
 * pixels and writing the channel's output back to pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class InvertEffector : DataLogic.Effector
    {
        #region Constructor
        private InvertEffector()
        {
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // Disposed by the using block after the inverted data is stored.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.Invert.Create().Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static InvertEffector Create()
        {
            return new InvertEffector();
        }
        #endregion
    }
}
