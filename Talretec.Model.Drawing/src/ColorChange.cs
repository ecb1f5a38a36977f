using System;
using System.Linq;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// fromColor에 지정된 색상을 toColor에 지정된 색으로 교체
    /// </summary>
    public sealed class ColorChange : Effect
    {
        /// <summary>
        /// Both colors are required; only UseAlpha may stay null.
        /// </summary>
        public eEffectType Type { get { return eEffectType.clrChange; } }

        Color fromColor;
        /// <summary>
        /// 대체하려는 색
        /// </summary>
        public Color FromColor
        {
            get
            {
                return fromColor;
            }
            set
            {
                // Null is rejected, so a stored color is never null.
                Debug.AssertThrow(value != null);
                fromColor = value;
            }
        }

        Color toColor;
        /// <summary>
        /// 대체 색
        /// </summary>
        public Color ToColor
        {
            get
            {
                return toColor;
            }
            set
            {
                Debug.AssertThrow(value != null);
                toColor = value;
            }
        }
        /// <summary>
        /// 대체하려는 색의 투명도 사용 여부
        /// 적용하면 FromColor에 지정된 색상과 그림의 색이 RGB 값뿐만 아니라 알파 값까지 일치해야 교체됨
        /// 적용하지 않으면 RGB만 비교해서 색을 대체함. 기본값은 false
        /// </summary>
        public bool? UseAlpha { get; set; }

        private ColorChange(Color from, Color to)
        {
            // Going through the properties means the constructor applies the same null checks.
            this.FromColor = from;
            this.ToColor = to;
        }

        public static ColorChange Create(Color from, Color to)
        {
            return new ColorChange(from, to);
        }
    }
}
