using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그라디언트 무늬
    /// </summary>
    public sealed class GradientBrush : Brush
    {
        /// <summary>
        /// Every other property starts unset, so a new gradient brush has no stops until Stops is
        /// assigned.
        /// </summary>
        public eBrushType Type { get { return eBrushType.gradient; } }
        public eGradientStyle? Style { get; set; }
        /// <summary>
        /// Angle, FillRect and TileRect are stored as given and may stay null.
        /// </summary>
        public Degree Angle { get; set; }
        public bool? Scaled { get; set; }

        /// <summary>
        /// 타일링 이미지가 그라디언트 무늬에 채워질 범위
        /// </summary>
        public OffsetRect FillRect { get; set; }

        /// <summary>
        /// 그라디언트 타일 영역
        /// </summary>
        public OffsetRect TileRect { get; set; }

        /// <summary>
        /// 타일구조
        /// </summary>
        public eTileStyle? TileStyle { get; set; }
        /// <summary>
        /// 도형 회전 시 그라디언트도 회전
        /// </summary>
        public bool? RotationStyle { get; set; }

        /// <summary>
        /// 그라디언트 색 배열
        /// </summary>
        public GradientStops Stops { get; set; }

        private GradientBrush() { }
        /// <summary>
        /// Returns an empty brush; the caller fills in style, angle and stops.
        /// </summary>
        public static GradientBrush Create()
        {
            return new GradientBrush();
        }
    }
}
