/*
 * Brightness and contrast adjustment for a picture. Both values are optional and kept within -1 to
 * 1, and null means the value is not set.
 */
using System;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그림의 밝기 및 대비 조정
    /// </summary>
    public sealed class Luminance : Effect
    {
        public eEffectType Type { get { return eEffectType.lum; } }
        private float? brightness = null;
        /// <summary>
        /// 밝기 조정
        /// 양수이면 밝아지고 음수이면 어두워짐
        /// </summary>
        public float? Brightness
        {
            get
            {
                return brightness;
            }
            set
            {
                // Null clears the value; numbers are clamped, so 1.5 becomes 1.0 and -2 becomes
                // -1.0.
                if (value == null)
                {
                    brightness = null;
                }
                else
                {
                    brightness = MathUtil.Clamp((float)value, -1.0f, 1.0f);
                }
            }
        }

        private float? contrast = null;
        /// <summary>
        /// 대비 조정
        /// 양수이면 대비를 늘리고 음수이면 대비를 줄임
        /// </summary>
        public float? Contrast
        {
            get
            {
                return contrast;
            }
            set
            {
                if (value == null)
                {
                    contrast = null;
                }
                else
                {
                    // Uses the same range as brightness: 0.4 stays 0.4, while -3 is stored as
                    // -1.0.
                    contrast = MathUtil.Clamp((float)value, -1.0f, 1.0f);
                }
            }
        }

        private Luminance() { }
        public static Luminance Create()
        {
            return new Luminance();
        }
    }
}
