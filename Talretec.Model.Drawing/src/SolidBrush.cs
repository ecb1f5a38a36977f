/*
 * A single-color brush; the color is optional and can be set after creation.
 */
using System;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 단색
    /// </summary>
    public sealed class SolidBrush : Brush
    {
        public eBrushType Type { get { return eBrushType.solid; } }
        public Color Color { get; set; }

        private SolidBrush() { }
        public static SolidBrush Create()
        {
            return new SolidBrush();
        }
        /// <summary>
        /// Sets the color without a null check, so Create(null) gives a brush with no color.
        /// </summary>
        public static SolidBrush Create(Color color)
        {
            SolidBrush s = Create();
            s.Color = color;
            return s;
        }
    }
}
