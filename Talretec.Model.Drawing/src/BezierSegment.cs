/*
 * Represents a cubic Bezier step of a path: two control points and an end point, fixed at
 * construction through Create. Only Type, Cp1, Cp2 and Last are supported, and Pos and the four
 * arc values throw NotSupportedException.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class BezierSegment : Segment
    {
        private readonly Position cp1;
        private readonly Position cp2;
        private readonly Position last;

        public eSegmentType Type { get { return eSegmentType.bezier; } }
        /// <summary>
        /// Members meant for other segment kinds throw, so callers dispatch on Type first.
        /// </summary>
        public Position Pos { get { throw new NotSupportedException(); } }
        public Position Cp1 { get { return this.cp1; } }
        public Position Cp2 { get { return this.cp2; } }
        public Position Last { get { return this.last; } }
        public Variable Width { get { throw new NotSupportedException(); } }
        public Variable Height { get { throw new NotSupportedException(); } }
        public Variable StartAngle { get { throw new NotSupportedException(); } }
        public Variable SwingAngle { get { throw new NotSupportedException(); } }

        private BezierSegment(Position cp1, Position cp2, Position last)
        {
            // Each point is checked with Debug.AssertThrow to be non-null, and Path.BezierTo drops
            // calls with a null point before reaching here.
            Debug.AssertThrow(cp1 != null);
            Debug.AssertThrow(cp2 != null);
            Debug.AssertThrow(last != null);

            this.cp1 = cp1;
            this.cp2 = cp2;
            this.last = last;
        }

        public static BezierSegment Create(Position cp1, Position cp2, Position last)
        {
            return new BezierSegment(cp1, cp2, last);
        }
    }
}
