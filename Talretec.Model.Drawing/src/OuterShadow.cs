using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 도형의 외부에 나타나는 그림자(안쪽X) 효과 추가
    /// 그림자 관련 설명은 innerShdw 참조할 것
    /// </summary>
    public sealed class OuterShadow : Effect
    {
        /// <summary>
        /// Only the color is required; every other setting may stay null.
        /// </summary>
        public eEffectType Type { get { return eEffectType.outerShdw; } }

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

        eRectAlign? align;
        /// <summary>
        /// 정렬 방식
        /// </summary>
        public eRectAlign? Align
        {
            // Stored as given; null means no alignment was given.
            get
            {
                return align;
            }
            set
            {
                align = value;
            }
        }

        /// <summary>
        /// 도형 변형 시 그림자는 회전 및 뒤집기의 영향을 받지 않음
        /// 단, 크기 변경 및 기울어짐의 영향은 받음
        /// </summary>
        Degree xSkew;
        /// <summary>
        /// Skew and scale are stored as given, with no clamping or range check.
        /// </summary>
        public Degree XSkew
        {
            get { return xSkew; }
            set { xSkew = value; }
        }
        /// <summary>
        /// 도형 변형 시 그림자는 회전 및 뒤집기의 영향을 받지 않음
        /// 단, 크기 변경 및 기울어짐의 영향은 받음
        /// </summary>
        Degree ySkew;
        public Degree YSkew
        {
            get { return ySkew; }
            set { ySkew = value; }
        }
        /// <summary>
        /// 도형 변형 시 그림자는 회전 및 뒤집기의 영향을 받지 않음
        /// 단, 크기 변경 및 기울어짐의 영향은 받음
        /// </summary>
        float? xScale;
        /// <summary>
        /// Unlike the picture effects, the scale is not clamped, so negative or large values are
        /// kept.
        /// </summary>
        public float? XScale
        {
            get { return xScale; }
            set { xScale = value; }
        }
        /// <summary>
        /// 도형 변형 시 그림자는 회전 및 뒤집기의 영향을 받지 않음
        /// 단, 크기 변경 및 기울어짐의 영향은 받음
        /// </summary>
        float? yScale;
        public float? YScale
        {
            get { return yScale; }
            set { yScale = value; }
        }

        bool? rotationStyle;
        /// <summary>
        /// Stored as given; null means not given.
        /// </summary>
        public bool? RotationStyle
        {
            get
            {
                return rotationStyle;
            }
            set
            {
                rotationStyle = value;
            }
        }

        private OuterShadow(Color color)
        {
            // Going through the property means the constructor applies the null check too.
            this.Color = color;
        }

        public static OuterShadow Create(Color color)
        {
            return new OuterShadow(color);
        }
    }
}
