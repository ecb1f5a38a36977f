/*
 * Marks the end of a closed path and carries no data, so every member except Type throws
 * NotSupportedException. Path.Close appends one each time it is called.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class CloseSegment : Segment
    {
        public eSegmentType Type { get { return eSegmentType.close; } }

        #region 이하는 지원하지 않으므로, 호출 시 예외 발생
        public Position Pos { get { throw new NotSupportedException(); } }
        public Position Cp1 { get { throw new NotSupportedException(); } }
        public Position Cp2 { get { throw new NotSupportedException(); } }
        public Position Last { get { throw new NotSupportedException(); } }
        public Variable Width { get { throw new NotSupportedException(); } }
        public Variable Height { get { throw new NotSupportedException(); } }
        public Variable StartAngle { get { throw new NotSupportedException(); } }
        public Variable SwingAngle { get { throw new NotSupportedException(); } }
        #endregion

        /// <summary>
        /// Construction goes through Create, as with the other segment types.
        /// </summary>
        private CloseSegment() { }

        public static CloseSegment Create()
        {
            return new CloseSegment();
        }
    }
}
