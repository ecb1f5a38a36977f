/*
 * Recolours pixels in place with a dark and a bright colour. Both are given at creation as uint
 * values and passed unchanged to the Duotone effect over an ARGB channel.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class DuotoneEffector : DataLogic.Effector
    {
        #region Member Variable
        /// <summary>
        /// Neither colour is checked or converted here; their encoding is whatever Duotone.Create
        /// expects.
        /// </summary>
        private uint Dark
        {
            get;
            set;
        }
        private uint Bright
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private DuotoneEffector(uint dark, uint bright)
        {
            this.Dark = dark;
            this.Bright = bright;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // The channel's output replaces pixels.Data before the channel is disposed.
            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                Presenter.ImageEffect.Duotone.Create(this.Dark, this.Bright).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static DuotoneEffector Create(uint dark, uint bright)
        {
            return new DuotoneEffector(dark, bright);
        }
        #endregion
    }
}
