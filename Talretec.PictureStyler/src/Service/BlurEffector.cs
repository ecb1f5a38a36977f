/*
 * Blurs pixels in place with a stack blur of the radius given at creation, working through an ARGB
 * channel whose output replaces pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class BlurEffector : DataLogic.Effector
    {
        #region Member Variable
        /// <summary>
        /// Stored as given, without range checks; any limits are left to StackBlur.
        /// </summary>
        private int Radius
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private BlurEffector(int radius)
        {
            this.Radius = radius;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The channel is disposed once its blurred data is in pixels.Data.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.StackBlur.Create(this.Radius).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static BlurEffector Create(int radius)
        {
            return new BlurEffector(radius);
        }
        #endregion
    }
}
