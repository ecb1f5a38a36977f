using System;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 고정된 비율로 그림 투명도 조절, 비율에 따라 투명할 수도 있고 불투명할 수도 있다.
    /// </summary>
    public sealed class AlphaModFix : Effect
    {
        /// <summary>
        /// Fixed per effect class, used to look the effect up by kind.
        /// </summary>
        public eEffectType Type { get { return eEffectType.alphaModFix; } }

        private float? amount;

        /// <summary>
        /// 이미지에 대한 알파치 수정 백분율. 그림에 전체 투명도 조절
        /// 그림의 기본 색이 투명:0 <-> 불투명:1 이면 10%, 곧 0.1을 적용하면 90% 투명, 1.0 을 적용하면 100% 불투명 그림이 됨
        /// </summary>
        public float? Amount
        {
            get
            {
                return amount;
            }
            // Null clears the value; any other value is clamped to 0 to 1, so 1.5 is stored as 1.
            set
            {
                if (value == null)
                {
                    amount = null;
                }
                else
                {
                    // A negative amount is stored as 0, which makes the picture fully transparent.
                    amount = MathUtil.Clamp((float)value, 0.0f, 1.0f);
                }
            }
        }

        private AlphaModFix() { }
        public static AlphaModFix Create()
        {
            return new AlphaModFix();
        }
    }
}
