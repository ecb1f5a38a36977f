using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 도형의 내부에 그림자 효과 추가
    /// </summary>
    public sealed class InnerShadow : Effect
    {
        /// <summary>
        /// Only the color is required; blur, direction and distance may stay null.
        /// </summary>
        public eEffectType Type { get { return eEffectType.innerShdw; } }
        Color color;
        /// <summary>
        /// 그림자의 색깔
        /// </summary>
        public Color Color
        {
            get
            {
                return color;
            }
            set
            {
                // Null is rejected, so the shadow always has a color.
                Debug.AssertThrow(value != null);
                color = value;
            }
        }
        /// <summary>
        /// 그림자의 올림 꺾임(?) 포인트, 10,0 단위이다(radius)
        /// </summary>
        public int? BlurRadius { get; set; }
        /// <summary>
        /// 그림자가 가리키는 방향
        /// 0~360 도(degree)
        /// 0도는 오른쪽
        /// </summary>
        public Degree Direction { get; set; }
        /// <summary>
        /// 원점으로부터 e정도 떨어진 곳에 그림자를 생성
        /// </summary>
        public int? Distance { get; set; }

        private InnerShadow(Color color)
        {
            // Going through the property means the constructor applies the null check too.
            this.Color = color;
        }

        public static InnerShadow Create(Color color)
        {
            return new InnerShadow(color);
        }
    }
}
