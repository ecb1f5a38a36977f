/*
 * Scatters pixels in place with the Diffuse effect, which works on the Pixels directly rather than
 * through a channel.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class DiffuseEffector : DataLogic.Effector
    {
        #region Member Variable
        /// <summary>
        /// The 0.005 initializer is always replaced by the constructor's argument.
        /// </summary>
        private float OffsetScale = 0.005f;
        #endregion

        #region Constructor
        private DiffuseEffector(float offsetScale)
        {
            this.OffsetScale = offsetScale;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The offset scales with image width: 0.005 on a 1000-pixel-wide image gives 5.
            Presenter.ImageEffect.Diffuse.Create(pixels.Width * this.OffsetScale).Apply(pixels);
        }
        #endregion

        #region Static Create Method
        public static DiffuseEffector Create(float offsetScale)
        {
            return new DiffuseEffector(offsetScale);
        }
        #endregion
    }
}
