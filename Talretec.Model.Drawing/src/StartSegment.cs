/*
 * Opens a path at one point, and Path.Start appends it after skipping a null point. Only Type and
 * Pos are supported; the other segment members throw NotSupportedException.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class StartSegment : Segment
    {
        private readonly Position pos;

        public eSegmentType Type { get { return eSegmentType.start; } }
        public Position Pos { get { return this.pos; } }

        #region 이하는 지원하지 않으므로, 호출 시 예외 발생

        public Position Cp1 { get { throw new NotSupportedException(); } }
        public Position Cp2 { get { throw new NotSupportedException(); } }
        public Position Last { get { throw new NotSupportedException(); } }
        public Variable Width { get { throw new NotSupportedException(); } }
        public Variable Height { get { throw new NotSupportedException(); } }
        public Variable StartAngle { get { throw new NotSupportedException(); } }
        public Variable SwingAngle { get { throw new NotSupportedException(); } }
        #endregion

        private StartSegment(Position pos)
        {
            // Direct Create calls do not go through the null check in Path.Start, so the point is
            // checked here with Debug.AssertThrow.
            Debug.AssertThrow(pos != null);
            this.pos = pos;
        }

        public static StartSegment Create(Position pos)
        {
            return new StartSegment(pos);
        }
    }
}
