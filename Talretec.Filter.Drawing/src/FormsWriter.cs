/*
 * Writes a forms collection as a spTree element, made of a fixed non-visual group header, a group
 * property block with an all-zero transform, and then the forms themselves through
 * FormCollectionWriter. Prefix names the tree-level elements, while DrawingMLPrefix is used for
 * the xfrm content that TransformWriter writes. The dpi given to Create is stored once and used
 * for every unit conversion in the tree.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    public sealed class FormsWriter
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
        /// Only the reference arguments are checked against null; dpi is stored without any check.
        /// </summary>
        private FormsWriter(XmlWriter writer, string prefix,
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
        
        public static FormsWriter Create(XmlWriter writer,
            string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, 
            int dpi)
        {
            return new FormsWriter(writer, prefix, drawingMLPrefix, 
                relationPrefix, relationships, imageSaveManager, dpi);
        }
        
        /// <summary>
        /// forms must be non-null, and its Collection is passed on as is; the header elements below
        /// are written the same way whatever the collection holds.
        /// </summary>
        public void Write(Forms forms)
        {
            Debug.AssertThrow(forms != null);
            
            this.Writer.StartElement(this.Prefix, "spTree");

            this.Writer.StartElement(this.Prefix, "nvGrpSpPr");
            // The group's own identity is fixed: id is always 1, and the name attribute is always
            // present.
            this.Writer.StartElement(this.Prefix, "cNvPr",
                Attrib.Create("id", "1"), Attrib.Create("name", ""));
            this.Writer.EndElement();
            // cNvGrpSpPr and nvPr are written empty, and the whole nvGrpSpPr block is closed
            // before grpSpPr starts.
            this.Writer.StartElement(this.Prefix, "cNvGrpSpPr");
            this.Writer.EndElement();
            this.Writer.StartElement(this.Prefix, "nvPr");
            this.Writer.EndElement();
            this.Writer.EndElement(); // nvGrpSpPr
            
            this.Writer.StartElement(this.Prefix, "grpSpPr");
            // The group transform uses a zero rectangle plus non-null zero child offset and
            // extents, so TransformWriter writes off, ext, chOff and chExt rather than skipping
            // any of them.
            Transformation grpTransformation = Transformation.Create();
            grpTransformation.Rect = Rect.Create(0, 0, 0, 0);
            TransformWriter.Write(this.Writer, this.DrawingMLPrefix, 
                grpTransformation, Point.Create(0, 0), Size.Create(0, 0),
                this.Dpi);
            this.Writer.EndElement(); // grpspPr

            // Runs inside spTree after grpSpPr is closed, so each form element is a sibling of the
            // group header.
            FormCollectionWriter.Write(this.Writer, this.Prefix,
                this.DrawingMLPrefix, this.RelationPrefix, this.Relationships,
                this.ImageSaveManager, this.Dpi, forms.Collection);

            this.Writer.EndElement(); // spTree
        }
    }
}
