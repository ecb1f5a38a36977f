/*
 * One gradient stop: a required color and a position, both fixed once created. Stops compare by
 * value, which lets GradientStops compare lists element by element, and the hash mixes the same
 * two parts.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그라디언트 색 중지점
    /// </summary>
    public sealed class Stop
    {
        private readonly Color color;
        public Color Color { get { return color; } }
        private readonly float pos;
        public float Pos { get { return pos; } }

        private Stop(Color color, float pos)
        {
            Debug.AssertThrow(color != null);

            this.color = color;
            this.pos = pos;
        }
        public static Stop Create(Color color, float pos)
        {
            return new Stop(color, pos);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, obj))
                return true;

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            Stop rhs = obj as Stop;
            // Positions use exact float equality, so 0.5 and 0.5000001 are different stops.
            return Color.Equals(rhs.Color) && Pos == rhs.Pos;
        }

        public static bool operator ==(Stop left, Stop right)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)left == null))
            {
                return false;
            }

            // Equals returns false for a null right operand.
            return left.Equals(right);
        }

        public static bool operator !=(Stop left, Stop right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // Color and Pos are readonly, so the hash stays the same for the life of the stop and
            // stays consistent with Equals.
            return Color.GetHashCode() ^ Pos.GetHashCode();
        }
    }
}
