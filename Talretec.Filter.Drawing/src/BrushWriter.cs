/*
 * Holds the output writer, the namespace prefixes and the optional relationship and image-saving
 * state that the brush-writing methods of this class read through private properties. The
 * constructor is private, so callers go through the Create factories, and all state is readonly,
 * which fixes one writer and one set of prefixes for the instance's lifetime.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Util;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    public sealed partial class BrushWriter
    {
        private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;

        private XmlWriter Writer { get { return writer; } } // writer
        private string Prefix { get { return prefix; } } // prefix
        private string DrawingMLPrefix { get { return drawingMLPrefix; } } // drawingMLPrefix
        private string RelationPrefix { get { return relationPrefix; } }
        private Relationships Relationships { get { return relationships; } }
        private ImageSaveManager ImageSaveManager { get { return imageSaveManager; } }

        /// <summary>
        /// Only the writer and the two prefixes are checked for null here; the relation prefix,
        /// relationships and image save manager may be null and are checked later, when an image
        /// brush is written.
        /// </summary>
        private BrushWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager)
        {
            Debug.AssertThrow(null != writer, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != prefix, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != drawingMLPrefix, eErrorCode.ArgumentNull);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
        }

        public static BrushWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix,
            string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager)
        {
            return new BrushWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager);
        }

        /// <summary>
        /// Leaves the relation prefix, relationships and image save manager null, so a writer made
        /// here can handle every brush type except image, whose writing asserts that all three are
        /// set.
        /// </summary>
        public static BrushWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix)
        {
            return new BrushWriter(writer, prefix, drawingMLPrefix, null, null, null);
        }
    } // class BrushWriter
}
