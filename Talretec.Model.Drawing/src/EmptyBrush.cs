/*
 * A brush with no fill data; only its Type identifies it, and instances come from Create.
 */
using System;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 배경무늬 없음
    /// </summary>
    public sealed class EmptyBrush : Brush
    {
        public eBrushType Type { get { return eBrushType.empty; } }

        private EmptyBrush() { }
        public static EmptyBrush Create()
        {
            return new EmptyBrush();
        }
    }
}
