/*
 * Posterizes pixels in place to the level given at creation. It works through a Ycbcr255Channel
 * rather than an ARGB channel and stores the result in pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class PosterEffector : DataLogic.Effector
    {
        #region Member Variable
        /// <summary>
        /// Stored as given; no range is checked here.
        /// </summary>
        private int Level
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private PosterEffector(int level)
        {
            this.Level = level;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            var channel = Presenter.ImageEffect.Ycbcr255Channel.Create(pixels);
            Presenter.ImageEffect.Poster.Create(this.Level).Apply(channel);
            pixels.Data = channel.ToPixels();
        }
        #endregion

        #region Static Create Method
        public static PosterEffector Create(int level)
        {
            return new PosterEffector(level);
        }
        #endregion
    }
}
