/*
 * Represents an arc step of a shape path through four Variable values, each either a constant or a
 * guide name. The point members shared by all segments (Pos, Cp1, Cp2, Last) throw
 * NotSupportedException, so readers must check Type before touching them. Instances come only from
 * Create, and the values cannot be replaced after construction.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class ArcSegment : Segment
    {
        private Variable width;
        private Variable height;
        private Variable startAngle;
        private Variable swingAngle;

        public eSegmentType Type { get { return eSegmentType.arc; } }
        /// <summary>
        /// Arc steps carry no point of their own, so these getters throw instead of returning null.
        /// </summary>
        public Position Pos { get { throw new NotSupportedException(); } }
        public Position Cp1 { get { throw new NotSupportedException(); } }
        public Position Cp2 { get { throw new NotSupportedException(); } }
        public Position Last { get { throw new NotSupportedException(); } }
        public Variable Width { get { return this.width; } }
        public Variable Height { get { return this.height; } }
        public Variable StartAngle { get { return this.startAngle; } }
        public Variable SwingAngle { get { return this.swingAngle; } }

        private ArcSegment(Variable width, Variable height, Variable startAngle, Variable swingAngle)
        {
            // All four values are required, and each is checked with Debug.AssertThrow to be
            // non-null before being stored.
            Debug.AssertThrow(width != null);
            Debug.AssertThrow(height != null);
            Debug.AssertThrow(startAngle != null);
            Debug.AssertThrow(swingAngle != null);

            this.width = width;
            this.height = height;
            this.startAngle = startAngle;
            this.swingAngle = swingAngle;
        }

        public static ArcSegment Create(Variable width, Variable height, Variable startAngle, Variable swingAngle)
        {
            return new ArcSegment(width, height, startAngle, swingAngle);
        }
    }
}
