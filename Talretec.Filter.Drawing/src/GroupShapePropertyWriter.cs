/*
 * Writes one group shape's properties as a grpSpPr element with an optional bwMode attribute,
 * followed by the transform with its child offset and extents, then the fill, then the effect
 * list. Each call builds a BrushWriter and an EffectWriter from the stored dependencies, so all
 * the nested writers share one XmlWriter, prefix set, Relationships and ImageSaveManager. Only
 * Create constructs it, and the dpi it receives drives every length conversion below.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    internal sealed class GroupShapePropertyWriter
    {
        private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        
        // in dpi
        private readonly int dpi;

        #region 속성

        private XmlWriter Writer
        {
            get { return this.writer; }
        }

        private string Prefix
        {
            get { return this.prefix; }
        }

        private string DrawingMLPrefix
        {
            get { return this.drawingMLPrefix; }
        }

        private string RelationPrefix
        {
            get { return this.relationPrefix; }
        }

        private Relationships Relationships
        {
            get { return this.relationships; }
        }

        private ImageSaveManager ImageSaveManager
        {
            get { return this.imageSaveManager; }
        }
        
        private int Dpi
        {
            get { return this.dpi; }
        }

        #endregion
        
        /// <summary>
        /// The reference arguments are checked against null; dpi is stored without a check.
        /// </summary>
        private GroupShapePropertyWriter(XmlWriter writer, string prefix,
            string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager,
            int dpi)
        {
            Debug.AssertThrow(writer != null);
            Debug.AssertThrow(prefix != null);
            Debug.AssertThrow(drawingMLPrefix != null);
            Debug.AssertThrow(relationPrefix != null);
            Debug.AssertThrow(relationships != null);
            Debug.AssertThrow(imageSaveManager != null);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }
        
        public static GroupShapePropertyWriter Create(XmlWriter writer,
            string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, 
            int dpi)
        {
            return new GroupShapePropertyWriter(writer, prefix, drawingMLPrefix, 
                relationPrefix, relationships, imageSaveManager, dpi);
        }
        
        /// <summary>
        /// sp must be non-null. A null Transformation or Effects leaves out xfrm or effectLst,
        /// because TransformWriter and WriteEffects write nothing for null.
        /// </summary>
        public void Write(GroupShapeProperty sp)
        {
            Debug.AssertThrow(sp != null);

            this.Writer.StartElement(this.Prefix, "grpSpPr");
            
            // bwMode has to be added before TransformWriter opens xfrm, or it would no longer sit
            // on grpSpPr.
            if (sp.BWMode != null) {
                this.Writer.Attrib("bwMode",
                    TypeConverter.ToString(sp.BWMode.Value));
            }

            // ChildOffset and ChildExtents become chOff and chExt whenever each is non-null and
            // the transformation itself is present.
            TransformWriter.Write(this.Writer, this.DrawingMLPrefix, 
                sp.Transformation, sp.ChildOffset, sp.ChildExtents, this.Dpi);

            BrushWriter brushWriter = BrushWriter.Create(this.Writer,
                this.DrawingMLPrefix, this.DrawingMLPrefix, this.RelationPrefix, 
                this.Relationships, this.ImageSaveManager);
            brushWriter.Write(sp.Brush, this.Dpi);

            // A null Effects produces no effectLst, while a non-null one with no entries produces
            // an empty effectLst.
            EffectWriter effectWriter = EffectWriter.Create(this.Writer,
                this.DrawingMLPrefix, this.RelationPrefix,
                this.Relationships, this.ImageSaveManager);
            effectWriter.WriteEffects(sp.Effects, this.Dpi);

            this.Writer.EndElement(); // grpSpPr
        }
    }
}
