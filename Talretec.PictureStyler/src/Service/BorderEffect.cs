/*
 * Holds a pair of path strings, one for a border image and one for a mask, as a value compared by
 * content. Instances come only from Create or Clone, and the setters are private, so the paths
 * never change after construction. Equals, the == and != operators and GetHashCode all look at
 * both strings, so two separately built effects with equal paths count as equal. ViewHolder relies
 * on this when it compares the current effect against Create(null, null) to decide whether a
 * border is applied.
 */
namespace Talretec.PictureStyler.Service
{

    using Talretec.Presenter.Effector;
    using Talretec.Type;
    using System;

    internal class BorderEffect
    {
        /// <summary>
        /// The setters are private and only the constructors assign them, so the hash stays stable
        /// while an instance sits in a hash-based collection.
        /// </summary>
        public string BorderPathName { get; private set; }
        public string MaskPathName   { get; private set; }

        private BorderEffect(string borderPathName, string maskPathName)
        {
            BorderPathName = borderPathName;
            MaskPathName   = maskPathName;
        }

        /// <summary>
        /// Copy constructor used by Clone; sharing the string references is enough because neither
        /// property can change afterwards.
        /// </summary>
        private BorderEffect(BorderEffect other)
        {
            this.BorderPathName = other.BorderPathName;
            this.MaskPathName   = other.MaskPathName;
        }

        public static BorderEffect Create(string borderPathName, string maskPathName)
        {
            return new BorderEffect(borderPathName, maskPathName);
        }

        public BorderEffect Clone()
        {
            return new BorderEffect(this);
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (System.Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact runtime type check, so the 'as' cast below cannot yield null.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            var effect = obj as BorderEffect;

            // String != compares by value, and two nulls compare equal, so Create(null, null)
            // equals any other Create(null, null).
            if (this.BorderPathName != effect.BorderPathName)
            {
                return false;
            }

            if (this.MaskPathName != effect.MaskPathName)
            {
                return false;
            }

            return true;
        }

        public static bool operator== (BorderEffect left, BorderEffect right)
        {
            if (System.Object.ReferenceEquals(left, right))
            {
                return true;
            }

            // Reaching here with left null means right is not null, because of the reference check
            // above, so the result is false; the object cast keeps this from calling the operator
            // again.
            if ((object)left == null)
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator!= (BorderEffect left, BorderEffect right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // 17/31 combining, with a null path adding 0, so Create(null, null) hashes to
                // (17*31+0)*31+0 = 16337; unchecked lets large products wrap instead of throwing.
                int hash = 17;
                hash = hash * 31 + (this.BorderPathName == null ? 0 : this.BorderPathName.GetHashCode());
                hash = hash * 31 + (this.MaskPathName == null ? 0 : this.MaskPathName.GetHashCode());
                return hash;
            }
        }
    }
}
