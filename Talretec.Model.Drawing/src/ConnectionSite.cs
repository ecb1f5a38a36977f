/*
 * Holds one connection site of a shape geometry: an angle and a position, both built from Variable
 * values and fixed once created.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class ConnectionSite
    {
        private readonly Variable angle;
        private readonly Position pos;

        public Variable Angle { get { return this.angle; } }
        public Position Pos { get { return this.pos; } }

        private ConnectionSite(Variable angle, Position pos)
        {
            // Both parts are required, and each is checked with Debug.AssertThrow to be non-null.
            Debug.AssertThrow(angle != null);
            Debug.AssertThrow(pos != null);

            this.angle = angle;
            this.pos = pos;
        }

        public static ConnectionSite Create(Variable angle, Position pos)
        {
            return new ConnectionSite(angle, pos);
        }
    }
}
