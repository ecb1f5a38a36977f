/*
 * Applies automatic white balance in place. The pixels are loaded into an ARGB channel, the
 * AutoWhiteBalance effect modifies the channel, and the result replaces pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class AutoWhiteBalanceEffector : DataLogic.Effector
    {
        #region Constructor
        private AutoWhiteBalanceEffector()
        {
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The using block disposes the channel after its result has been stored in
            // pixels.Data.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.AutoWhiteBalance.Create().Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static AutoWhiteBalanceEffector Create()
        {
            return new AutoWhiteBalanceEffector();
        }
        #endregion
    }
}
