using System;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 지정된 임계치를 사용하여 바이레벨 효과를 그림에 적용하여,
    /// 임계치 보다 어두운 부분이 있는 픽셀을 검게 표시하고, 나머지 픽셀은 희게 표시한다
    /// </summary>
    public sealed class BiLevel : Effect
    {
        /// <summary>
        /// The threshold is always held within 0 to 1.
        /// </summary>
        public eEffectType Type { get { return eEffectType.biLevel; } }

        private float threshold;
        /// <summary>
        /// 바이레벨의 임계치를 비율로 표시
        /// </summary>
        public float Threshold
        {
            get
            {
                return threshold;
            }
            set
            {
                // Values out of range are clamped, so -0.2 becomes 0.
                threshold = MathUtil.Clamp(value, 0.0f, 1.0f);
            }
        }

        private BiLevel(float threshold)
        {
            // Going through the property means the constructor clamps too.
            this.Threshold = threshold;
        }

        public static BiLevel Create(float threshold)
        {
            return new BiLevel(threshold);
        }
    }
}
