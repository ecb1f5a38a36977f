/*
 * Adds a glow to pixels in place. A blend mode chosen from this class's eType, a radius and an
 * opacity are passed to WhiteGlow over an ARGB channel, and the channel's output replaces
 * pixels.Data.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class WhiteGlowEffector : DataLogic.Effector
    {
        /// <summary>
        /// Mirrors WhiteGlow.eType member by member; Apply maps each value to its counterpart.
        /// </summary>
        public enum eType
        {
            Add,
            Screen,
            Overlay,
            SoftLighten
        }

        #region Member Variables
        /// <summary>
        /// The field named Type hides the Talretec.Type namespace inside this class, which is why
        /// Apply spells out Talretec.Type.Pixels. These initializers are always replaced by the
        /// constructor.
        /// </summary>
        private WhiteGlowEffector.eType Type = WhiteGlowEffector.eType.Add;
        private int Radius = 30;
        private float Opacity = 0.3f;
        #endregion

        #region Constructor
        private WhiteGlowEffector(WhiteGlowEffector.eType type, int radius, float opacity)
        {

            this.Type = type;
            // Radius and opacity are stored without clamping.
            this.Radius = radius;
            this.Opacity = opacity;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Talretec.Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            using(var channel = Presenter.ImageEffect.ArgbChannel.Create(pixels))
            {
                // Starts at Add, so a value outside the four members, such as (eType)7, falls
                // through the default case as Add.
                var type = Presenter.ImageEffect.WhiteGlow.eType.Add;
                switch(Type)
                {
                    case eType.Add:
                        type = Presenter.ImageEffect.WhiteGlow.eType.Add;
                        break;
                    case eType.Screen:
                        type = Presenter.ImageEffect.WhiteGlow.eType.Screen;
                        break;
                    case eType.Overlay:
                        type = Presenter.ImageEffect.WhiteGlow.eType.Overlay;
                        break;
                    case eType.SoftLighten:
                        type = Presenter.ImageEffect.WhiteGlow.eType.SoftLighten;
                        break;
                    default:
                        break;
                }
                Presenter.ImageEffect.WhiteGlow.Create(type, this.Radius, this.Opacity).Apply(channel);
                pixels.Data = channel.ToPixels();
            }
        }
        #endregion

        #region Static Create Method
        public static WhiteGlowEffector Create(WhiteGlowEffector.eType type, int radius, float opacity)
        {
            return new WhiteGlowEffector(type, radius, opacity);
        }
        #endregion
    }
}
