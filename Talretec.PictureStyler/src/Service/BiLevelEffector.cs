/*
 * Converts the image in place to two levels by running the BiLevel effect over an ARGB channel
 * built from the pixels and storing the channel's output back in pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class BiLevelEffector : DataLogic.Effector
    {
        #region Constructor
        private BiLevelEffector()
        {
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                // The argument 0.5f is fixed; callers cannot change it.
                Presenter.ImageEffect.BiLevel.Create(0.5f).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static BiLevelEffector Create()
        {
            return new BiLevelEffector();
        }
        #endregion
    }
}
