/*
 * Smears Pixels through an ARGB channel. It uses one of five pattern types, clamped density and
 * mix, a distance of at least one, an angle and a background choice.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class SmearEffector : Effector
    {
        /// <summary>
        /// Public pattern choices, translated to Smear.eType in Apply.
        /// </summary>
        public enum eType { Cross, CrossHatch, Line, Circle, Rect }

        private eType Type { get; set; }
        private float Density { get; set; } = 0.75f;
        private int Distance { get; set; } = 30;
        private float Mix { get; set; } = 0.5f;
        private Degree Angle { get; set; } = Degree.Create(0f);
        private bool IsWhiteBackground { get; }

        private SmearEffector(eType type, float density, int distance, float mix, Degree angle, bool isWhiteBackground)
        {
            // A null angle fails the assert before any field is set.
            Debug.AssertThrow(angle != null, eErrorCode.InvalidArgument);

            Type = type;
            Density = density.Clamp(0, 1);
            // A distance below 1 is raised to 1, so 0 and -5 both become 1. Larger values pass
            // unchanged.
            Distance = distance;
            if(Distance < 1)
                Distance = 1;
            // Mix and density are clamped to 0..1. For example, mix 1.4 becomes 1.
            Mix = mix.Clamp(0, 1);
            Angle = angle;
            IsWhiteBackground = isWhiteBackground;
        }

        public static SmearEffector Create(eType type, float density, int distance, float mix, Degree angle, bool isWhiteBackground)
        {
            return new SmearEffector(type, density, distance, mix, angle, isWhiteBackground);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // The value starts at Cross, so a Type outside the enum keeps Cross because no case
            // matches.
            Smear.eType smearType = Smear.eType.Cross;
            switch (Type)
            {
                case eType.Cross: smearType = Smear.eType.Cross; break;
                case eType.CrossHatch: smearType = Smear.eType.CrossHatch; break;
                case eType.Line: smearType = Smear.eType.Line; break;
                case eType.Circle: smearType = Smear.eType.Circle; break;
                case eType.Rect: smearType = Smear.eType.Rect; break;
            }

            using (var argb = ArgbChannel.Create(pixels))
            {
                // The Smear result is written back before the using block disposes the channel.
                Smear.Create(smearType, Density, Distance, Mix, Angle, IsWhiteBackground).Apply(argb);
                pixels.Data = argb.ToPixels();
            }
        }
    }
}
