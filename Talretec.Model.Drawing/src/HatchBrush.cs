/*
 * A hatch pattern brush with a style and foreground and background colors.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 해치 무늬 지정
    /// </summary>
    public sealed class HatchBrush : Brush
    {
        public eBrushType Type { get { return eBrushType.hatch; } }
        public eHatchStyle? Style { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }

        private HatchBrush() { }
        public static HatchBrush Create()
        {
            return new HatchBrush();
        }
        /// <summary>
        /// Fills all three settings at once, while the parameterless Create leaves them unset; none
        /// of them is checked for null.
        /// </summary>
        public static HatchBrush Create(eHatchStyle style, Color fore, Color back)
        {
            HatchBrush h = Create();
            h.Style = style;
            h.ForeColor = fore;
            h.BackColor = back;
            return h;
        }
    }
}
