/*
 * Describes a fill laid over a picture: a required brush, a blend mode and an optional alpha.
 * ImageBrush.Dispose looks for one of these among its effects and disposes an image brush held
 * here.
 */
using System;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 기본 그림 위에 채우기 서식 추가
    /// </summary>
    public sealed class FillOverlay : Effect
    {
        private Brush brush;
        public eEffectType Type { get { return eEffectType.fillOverlay; } }

        /// <summary>
        /// 채우기 스타일
        /// 그라디언트 스타일, 타일 스타일은 지원하지 않음
        /// </summary>
        public Brush Brush
        {
            get
            {
                return brush;
            }
            set
            {
                // An overlay always needs a brush, so a null value is checked with
                // Debug.AssertThrow.
                Debug.AssertThrow(value != null);
                brush = value;
            }
        }

        /// <summary>
        /// 블렌드 모양
        /// </summary>
        public eBlendType BlendType { get; set; }
        /// <summary>
        /// 알파 투명도 값
        /// </summary>
        public float? BlendAlpha
        {
            get { return blendAlpha; }
            set
            {
                // Null means the alpha is unset and is stored as is; any number is clamped, so 1.3
                // becomes 1.0 and -0.2 becomes 0.0.
                if (value == null)
                {
                    blendAlpha = value;
                }
                else
                {
                    blendAlpha = MathUtil.Clamp((float)value, 0f, 1f);
                }
            }
        }
        private float? blendAlpha = null;

        private FillOverlay(Brush brush, eBlendType blendType)
        {
            // Goes through the property setter, so the null check on the brush also applies at
            // creation.
            this.Brush = brush;
            BlendType = blendType;
        }

        public static FillOverlay Create(Brush brush, eBlendType blendType)
        {
            return new FillOverlay(brush, blendType);
        }
    }
}
