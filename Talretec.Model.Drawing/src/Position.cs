/*
 * An immutable point whose coordinates are Variable values, each a constant or a guide name; both
 * are required and are checked with Debug.AssertThrow.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class Position
    {
        private readonly Variable x;
        private readonly Variable y;

        public Variable X { get { return this.x; } }
        public Variable Y { get { return this.y; } }

        private Position(Variable x, Variable y)
        {
            Debug.AssertThrow(x != null);
            Debug.AssertThrow(y != null);

            this.x = x;
            this.y = y;
        }

        public static Position Create(Variable x, Variable y)
        {
            return new Position(x, y);
        }
    }
}
