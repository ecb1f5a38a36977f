/*
 * Builds a new solid pen with the given brush and thickness, using round caps, a single compound
 * line and centred alignment.
 */
using Talretec.Type.OpenXml;

namespace Talretec.Model.Drawing
{
    static class PresetPen
    {
        public static Pen Solid(Brush brush, int thickness)
        {
            var p  = Pen.Create();
            p.Brush = brush;
            p.Thickness = thickness;
            p.LineCapStyle = eLineCapStyle.rnd;
            p.CompoundStyle = eCompoundStyle.sng;
            p.PenAlignStyle = ePenAlignStyle.ctr;
            p.DashStyle = eDashStyle.solid;
            return p;
        }
    }
}
