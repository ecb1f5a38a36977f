/*
 * Writes a picture as a pic element. First comes the non-visual part with name, id, resize
 * preference and locks, then the image fill through BrushWriter, the shape properties through
 * ShapePropertyWriter and the style through StyleWriter. Settings are fixed at Create in readonly
 * fields. Each Write call builds fresh BrushWriter and ShapePropertyWriter instances from them, so
 * one instance can write several pictures in turn. The layout matches ConnectionWriter, with the
 * image fill added and picture-specific locks.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    internal sealed class PictureWriter
    {
		/// <summary>
		/// The output target shared by every method; each part of one picture is appended to it in
		/// call order.
		/// </summary>
		private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        /// <summary>
        /// relationPrefix, relationships and imageSaveManager are not checked here and are only
        /// passed on to BrushWriter and ShapePropertyWriter.
        /// </summary>
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        /// <summary>
        /// The resolution is forwarded to the image fill and the shape properties.
        /// </summary>
        private readonly int dpi;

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

        /// <summary>
        /// Private so that instances come only from Create; only the writer and the two prefixes
        /// are asserted non-null.
        /// </summary>
        private PictureWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships,
            ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(writer != null, eErrorCode.Precondition);
            Debug.AssertThrow(prefix != null, eErrorCode.Precondition);
            Debug.AssertThrow(drawingMLPrefix != null, eErrorCode.Precondition);

			this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }

        public static PictureWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            return new PictureWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }

        /// <summary>
        /// The child order is nvPicPr, image fill, shape properties, style; the image must sit
        /// between the non-visual part and the shape properties, so moving these calls changes the
        /// element order. The six-argument BrushWriter.Create overload used here carries the
        /// relationship data, unlike the three-argument one PenWriter uses.
        /// </summary>
        public void Write(Picture picture)
        {
            Debug.AssertThrow(picture != null, eErrorCode.Precondition);

            // 그림을 쓴다.
            this.Writer.StartElement(this.Prefix, "pic");
            {
                // 그림 정보
                this.WriteNvPicPr(picture);

                // 그림 이미지
                BrushWriter brushWriter = BrushWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix,
                    this.RelationPrefix, this.Relationships, this.ImageSaveManager);
                brushWriter.Write(picture.Image, this.Dpi);

                // 도형 속성
                ShapePropertyWriter shapePropertyWriter = ShapePropertyWriter.Create(this.Writer, this.Prefix, this.DrawingMLPrefix,
                    this.RelationPrefix, this.Relationships, this.ImageSaveManager, this.Dpi);
                shapePropertyWriter.Write(picture.ShapeProperty);

                // 도형 효과
                StyleWriter.Write(this.Writer, this.Prefix, this.DrawingMLPrefix, picture.Style);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Writes the non-visual part in the order cNvPr, cNvPicPr, nvPr, using the same NvPrWriter
        /// helpers as connections.
        /// </summary>
        private void WriteNvPicPr(Picture picture)
        {
            Debug.AssertThrow(picture != null, eErrorCode.Precondition);

            this.Writer.StartElement(this.Prefix, "nvPicPr");
            {
                // 그림
                NvPrWriter.WriteCNvPr(this.Writer, this.Prefix, picture);

                // 그림 속성
                this.WriteCNvPicPr(picture);

                // Shape Properties
                NvPrWriter.WriteNvPr(this.Writer, this.Prefix, picture);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// preferRelativeResize is an attribute of cNvPicPr and so must be added before the
        /// picLocks child is started; swapping these two steps would put the attribute after child
        /// content.
        /// </summary>
        private void WriteCNvPicPr(Picture picture)
        {
            Debug.AssertThrow(picture != null, eErrorCode.Precondition);

            this.Writer.StartElement(this.Prefix, "cNvPicPr");
            {
                // 모양의 상대적 크기 조정 기능을 설정하지 않으면 하나의 계층 안에 있는 모든 모양의 전체적인 비율이 달라질 수 있다
                if (picture.RelativeSize != null)
                    this.Writer.Attrib("preferRelativeResize", TypeConverter.ToString(picture.RelativeSize.Value));

                // 모양의 속성
                this.WriteLocks(picture.Locks);
            }
            this.Writer.EndElement();
        }

        /// <summary>
        /// Picture locks go in picLocks and, unlike connector locks, also carry noCrop; a null set
        /// writes nothing.
        /// </summary>
        private void WriteLocks(Flag<eLockType> locks)
        {
            if (locks == null)
                return;

            // Only set flags become attributes, always with "true"; an empty flag set still writes
            // a bare picLocks.
            this.Writer.StartElement(this.DrawingMLPrefix, "picLocks");
            {
                // noAdjustHandles
                if (locks[eLockType.noAdjustHandles] == true)
                    this.Writer.Attrib("noAdjustHandles", "true");

                // noChangeArrowheads
                if (locks[eLockType.noChangeArrowheads] == true)
                    this.Writer.Attrib("noChangeArrowheads", "true");

                // noChangeAspect
                if (locks[eLockType.noChangeAspect] == true)
                    this.Writer.Attrib("noChangeAspect", "true");

                // noChangeShapeType
                if (locks[eLockType.noChangeShapeType] == true)
                    this.Writer.Attrib("noChangeShapeType", "true");

                // noCrop
                if (locks[eLockType.noCrop] == true)
                    this.Writer.Attrib("noCrop", "true");

                // noEditPoints
                if (locks[eLockType.noEditPoints] == true)
                    this.Writer.Attrib("noEditPoints", "true");

                // noGrp
                if (locks[eLockType.noGrp] == true)
                    this.Writer.Attrib("noGrp", "true");

                // noMove
                if (locks[eLockType.noMove] == true)
                    this.Writer.Attrib("noMove", "true");

                // noResize
                if (locks[eLockType.noResize] == true)
                    this.Writer.Attrib("noResize", "true");

                // noRot
                if (locks[eLockType.noRot] == true)
                    this.Writer.Attrib("noRot", "true");

                // noSelect
                if (locks[eLockType.noSelect] == true)
                    this.Writer.Attrib("noSelect", "true");
            }
            // The flags become attributes in the order of the code, not of the set: a set holding
            // noMove and noCrop yields picLocks with noCrop="true" before noMove="true", and no
            // children.
            this.Writer.EndElement();
        }
    }
}
