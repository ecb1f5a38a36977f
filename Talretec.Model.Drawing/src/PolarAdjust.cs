/*
 * A polar adjust handle at a fixed position, with optional guide names for its angle and radius
 * and optional bounds for each.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class PolarAdjust : Adjust
    {
        private readonly Position pos;

        public eAdjustType Type { get { return eAdjustType.ahPolar; } }
        public Position Pos { get { return this.pos; } }

        public Variable GdRefAng { get; set; }
        public Variable GdRefR { get; set; }

        public Variable MinAng { get; set; }
        public Variable MaxAng { get; set; }
        public Variable MinR { get; set; }
        public Variable MaxR { get; set; }

        private PolarAdjust(Position pos)
        {
            // The handle position is required and is checked with Debug.AssertThrow; all other
            // values may stay null.
            Debug.AssertThrow(pos != null);
            this.pos = pos;
        }
        public static PolarAdjust Create(Position pos)
        {
            return new PolarAdjust(pos);
        }
    }
}
