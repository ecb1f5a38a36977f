/*
 * Holds the ordered color stops of a gradient and compares them by value: two instances are equal
 * when they hold the same number of stops and each pair at the same index is equal under
 * Stop.Equals. GetHashCode follows the same order, so lists with the same stops in a different
 * order can differ. Null stops are skipped by Create and by the indexer setter.
 */
using System;
using System.Linq;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그라디언트 컬러배열
    /// </summary>
    public sealed class GradientStops
    {
        public List<Stop> Collection { get { return collection; } }
        public Stop this[int index]
        {
            get
            {
                // Indexes at or past Count give null instead of failing.
                if (Count <= index)
                    return null;

                return Collection[index];
            }
            set
            {
                // A null value is ignored and leaves the list unchanged.
                if (value == null)
                    return;

                // Any index at or beyond Count appends: setting index 5 on a two-stop list stores
                // the stop at index 2.
                if (Count <= index)
                {
                    Add(value);
                }
                else
                {
                    Collection[index] = value;
                }
            }
        }
        public int Count { get { return Collection.Count; } }
        private List<Stop> collection = List<Stop>.Create();

        private GradientStops() { }
        /// <summary>
        /// With no arguments, the result is an empty list.
        /// </summary>
        public static GradientStops Create(params Stop[] stops)
        {
            GradientStops g = new GradientStops();
            foreach (Stop stop in stops)
            {
                if (stop == null)
                    continue;
                g.Add(stop);
            }
            return g;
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

            GradientStops rhs = obj as GradientStops;
            if(Count != rhs.Count)
                return false;
            int index = 0;
            // The counts match at this point, so rhs[index] never returns null for being out of
            // range.
            foreach(Stop stop in Collection)
            {
                if(!stop.Equals(rhs[index]))
                    return false;
                index++;
            }
            return true;
        }

        public static bool operator ==(GradientStops left, GradientStops right)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(left, right))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)left == null))
            {
                // Reaching here means left is non-null; a null right is handled inside Equals,
                // which returns false.
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(GradientStops left, GradientStops right)
        {
            return !(left == right);
        }

        public override int GetHashCode()
        {
            // For two stops with hashes a and b, the result is (2 * 31 + a) * 31 + b.
            int hash = Count;
            foreach (Stop stop in Collection)
            {
                hash = hash * 31 + (((object)stop == null) ? 0 : stop.GetHashCode());
            }
            return hash;
        }

        public void Add(Stop stop)
        {
            Collection.Add(stop);
        }
    }
}
