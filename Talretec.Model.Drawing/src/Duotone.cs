using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 2개색을 사용해 그림 변경
    /// 각 픽셀의 어두움에 따라
    /// 가장 어두운색은 aDK에 지정된 색으로 바뀌고 가장 밝은 색은 lt에 지정한 색으로,
    /// 그리고 중간 단계의 어두움을 가진 픽셀은 그 사이에 적절한 색으로
    /// </summary>
    public sealed class Duotone : Effect
    {
        /// <summary>
        /// Both colors are always set; the setters reject null.
        /// </summary>
        public eEffectType Type { get { return eEffectType.duotone; } }

        private Color darkColor;
        /// <summary>
        /// 암부에 대치할 색
        /// </summary>
        public Color DarkColor
        {
            get
            {
                return darkColor;
            }
            set
            {
                // Null is rejected, so DarkColor is never null once made.
                Debug.AssertThrow(value != null);
                darkColor = value;
            }
        }

        private Color brightColor;
        /// <summary>
        /// 명부에 대치할 색
        /// </summary>
        public Color BrightColor
        {
            get
            {
                return brightColor;
            }
            set
            {
                // Null is rejected, so BrightColor is never null once made.
                Debug.AssertThrow(value != null);
                brightColor = value;
            }
        }
        private Duotone(Color dark, Color bright)
        {
            // Going through the properties means the constructor applies the null checks too.
            this.DarkColor = dark;
            this.BrightColor = bright;
        }
        public static Duotone Create(Color dark, Color bright)
        {
            return new Duotone(dark, bright);
        }
    }
}
