/*
 * Pixelates the image in place. The two scales and the aspect-ratio flag given at creation are
 * passed unchanged to the Mosaic effect, which runs over an ARGB channel whose output replaces
 * pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class MosaicEffector : DataLogic.Effector
    {
        #region Member Variables
        /// <summary>
        /// Neither scale is checked or clamped here.
        /// </summary>
        private float WidthScale
        {
            get;
            set;
        }
        private float HeightScale
        {
            get;
            set;
        }

        /// <summary>
        /// Passed through as Mosaic's third argument; this class does not combine it with the
        /// scales.
        /// </summary>
        private bool AspectRatio
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private MosaicEffector(float widthScale, float heightScale, bool aspectRatio)
        {
            this.WidthScale = widthScale;
            this.HeightScale = heightScale;
            this.AspectRatio = aspectRatio;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The channel is disposed after its data is copied into pixels.Data.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.Mosaic.Create(this.WidthScale, this.HeightScale, this.AspectRatio).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static MosaicEffector Create(float widthScale, float heightScale, bool aspectRatio)
        {
            return new MosaicEffector(widthScale, heightScale, aspectRatio);
        }
        #endregion
    }
}
