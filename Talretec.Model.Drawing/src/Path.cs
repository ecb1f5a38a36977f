/*
 * Builds one path of a shape geometry as an ordered list of segments, where Start, LineTo,
 * BezierTo, ArcTo and Close each append one segment in call order. A call with any null argument
 * does nothing, and no order is enforced, so drawing before Start is accepted. The fill, stroke,
 * extrusion and size settings are optional.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class Path
    {
        public eFillStyle? FillStyle { get; set; }
        public bool? StrokeStyle { get; set; }

        public bool? ExtrusionOk { get; set; }

        public int? Width { get; set; }
        public int? Height { get; set; }

        /// <summary>
        /// Created with the path and never replaced, so callers can also add segments directly
        /// through Segments.
        /// </summary>
        private List<Segment> segments = List<Segment>.Create();
        public List<Segment> Segments { get { return segments; } }

        private Path() { }

        public static Path Create()
        {
            return new Path();
        }

        public void Start(Position pos)
        {
            if (pos == null)
                return;

            Segments.Add(StartSegment.Create(pos));
        }

        public void Close()
        {
            // Close takes no argument, so it always appends, even twice in a row.
            Segments.Add(CloseSegment.Create());
        }

        public void LineTo(Position pos)
        {
            if (pos == null)
                return;

            Segments.Add(LineSegment.Create(pos));
        }

        public void BezierTo(Position cp1, Position cp2, Position last)
        {
            // Any missing point drops the whole curve silently instead of storing a partial one.
            if (cp1 == null)
                return;
            if (cp2 == null)
                return;
            if (last == null)
                return;

            Segments.Add(BezierSegment.Create(cp1, cp2, last));
        }

        public void ArcTo(Variable width, Variable height, Variable startAngle, Variable swingAngle)
        {
            if (width == null)
                return;
            if (height == null)
                return;
            if (startAngle == null)
                return;
            if (swingAngle == null)
                return;

            Segments.Add(ArcSegment.Create(width, height, startAngle, swingAngle));
        }
    }
}
