/*
 * Holds the four edges of the rectangle a geometry reserves for its contents, each a Variable that
 * is a constant or a guide name. Geometry stores one in its ContentsPos property, and the values
 * are set once in Create and read-only afterwards.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class ContentsPos
    {
        private readonly Variable left;
        private readonly Variable top;
        private readonly Variable right;
        private readonly Variable bottom;

        public Variable Left { get { return this.left; } }
        public Variable Top { get { return this.top; } }
        public Variable Right { get { return this.right; } }
        public Variable Bottom { get { return this.bottom; } }

        private ContentsPos(Variable left, Variable top, Variable right, Variable bottom)
        {
            // Every edge is required, and each is checked with Debug.AssertThrow to be non-null.
            Debug.AssertThrow(left != null);
            Debug.AssertThrow(top != null);
            Debug.AssertThrow(right != null);
            Debug.AssertThrow(bottom != null);

            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public static ContentsPos Create(Variable left, Variable top, Variable right, Variable bottom)
        {
            return new ContentsPos(left, top, right, bottom);
        }
    }
}
