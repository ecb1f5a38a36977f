/*
 * Collects a shape's geometry: a fixed shape type plus lists of guides, connection sites, paths
 * and adjusts, and a contents rectangle.
 */
using System;
using Talretec.Type;

namespace Talretec.Model.Drawing
{
    public sealed class Geometry
    {
        public readonly eShapeType type;
        public eShapeType Type { get { return this.type; } }

        /// <summary>
        /// These start out null and are filled by the caller; none of them is created here.
        /// </summary>
        public List<Guide> Guides { get; set; }
        public List<ConnectionSite> ConnectionSites { get; set; }
        public List<Path> Paths { get; set; }
        public List<Adjust> Adjusts { get; set; }
        public ContentsPos ContentsPos { get; set; }

        private Geometry(eShapeType type)
        {
            this.type = type;
        }

        /// <summary>
        /// Without a type, the geometry gets eShapeType.none.
        /// </summary>
        public static Geometry Create()
        {
            return new Geometry(eShapeType.none);
        }
        public static Geometry Create(eShapeType type)
        {
            return new Geometry(type);
        }
    }
}
