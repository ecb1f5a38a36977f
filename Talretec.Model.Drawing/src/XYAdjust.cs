/*
 * An XY adjust handle at a fixed position, with optional guide names for each axis and optional
 * minimum and maximum bounds.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class XYAdjust : Adjust
    {
        private readonly Position pos;

        public eAdjustType Type { get { return eAdjustType.ahXY; } }
        public Position Pos { get { return this.pos; } }

        public Variable GdRefX { get; set; }
        public Variable GdRefY { get; set; }

        public Variable MinX { get; set; }
        public Variable MaxX { get; set; }
        public Variable MinY { get; set; }
        public Variable MaxY { get; set; }

        private XYAdjust(Position pos)
        {
            // The position is required and is checked with Debug.AssertThrow; the bounds and guide
            // names may stay null.
            Debug.AssertThrow(pos != null);
            this.pos = pos;
        }

        public static XYAdjust Create(Position pos)
        {
            return new XYAdjust(pos);
        }
    }
}
