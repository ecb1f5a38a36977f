using TalretecIO = Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing {
    /// <summary>
    /// 도형을 쓰는 역할을 한다.
    /// </summary>
    internal sealed class ShapeWriter {
        #region 필드

        /// <summary>
        /// XML 출력 스트림.
        /// </summary>
        private readonly TalretecIO.XmlWriter writer;

        /// <summary>
        /// 도형에서 쓰는 이름공간 접두사.
        /// </summary>
        private readonly string prefix;

        /// <summary>
        /// <a:...> 요소의 DrawingML 이름공간 접두사.
        /// </summary>
        private readonly string drawingMLPrefix;

        /// <summary>
        /// r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.
        /// </summary>
        private readonly string relationPrefix;

        /// <summary>
        /// 관계 객체.
        /// </summary>
        private readonly Relationships relationships;

        /// <summary>
        /// 이미지 저장 관리자.
        /// </summary>
        private readonly ImageSaveManager imageSaveManager;

        /// <summary>
        /// 이미지 출력의 DPI.
        /// </summary>
        private readonly int dpi;

        #endregion

        #region 속성

        /// <summary>
        /// XML 출력 스트림.
        /// </summary>
        private TalretecIO.XmlWriter Writer { get { return writer; } }

        /// <summary>
        /// 도형에서 쓰는 이름공간 접두사.
        /// </summary>
        private string Prefix { get { return prefix; } }

        /// <summary>
        /// <a:...> 요소의 DrawingML 이름공간 접두사.
        /// </summary>
        private string DrawingMLPrefix { get { return drawingMLPrefix; } }

        /// <summary>
        /// r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.
        /// </summary>
        private string RelationPrefix { get { return relationPrefix; } }

        /// <summary>
        /// 관계 객체.
        /// </summary>
        private Relationships Relationships { get { return relationships; } }

        /// <summary>
        /// 이미지 저장 관리자.
        /// </summary>
        private ImageSaveManager ImageSaveManager { get { return imageSaveManager; } }

        /// <summary>
        /// 이미지 출력의 DPI.
        /// </summary>
        private int Dpi { get { return dpi; } }

        #endregion

        #region 생성 및 소멸자

        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="writer">XML 출력 스트림.</param>
        /// <param name="prefix">도형에서 쓰는 이름공간 접두사.</param>
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="relationPrefix">r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.</param>
        /// <param name="relationships">관계 객체.</param>
        /// <param name="imageSaveManager">이미지 저장 관리자.</param>
        /// <param name="dpi">이미지 출력의 DPI.</param>
        private ShapeWriter(TalretecIO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi) {
            // Only the writer and the two prefixes are checked here; relationPrefix, relationships
            // and imageSaveManager may be null, and are passed on unchecked to the shape property
            // writer in Write.
            Type.Debug.AssertThrow(writer != null && prefix != null && drawingMLPrefix != null, Type.eErrorCode.Unknown);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }

        #endregion

        #region 생성

        /// <summary>
        /// 도형 쓰개를 생성한다.
        /// </summary>
        /// <param name="writer">XML 출력 스트림.</param>
        /// <param name="prefix">도형에서 쓰는 이름공간 접두사.</param>
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="relationPrefix">r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.</param>
        /// <param name="relationships">관계 객체.</param>
        /// <param name="imageSaveManager">이미지 저장 관리자.</param>
        /// <param name="dpi">이미지 출력의 DPI.</param>
        /// <returns>생성된 도형 쓰개.</returns>
        public static ShapeWriter Create(TalretecIO.XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi) {
            return new ShapeWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }

        #endregion

        #region 연산

        /// <summary>
        /// 도형을 출력한다.
        /// </summary>
        /// <param name="shape">도형.</param>
        public void Write(Shape shape) {
            Type.Debug.AssertThrow(shape != null, Type.eErrorCode.Unknown);

            // The sp element wraps the whole shape. Children are written in a fixed order: nvSpPr,
            // then spPr, then style. A reader expecting the DrawingML schema order depends on this
            // sequence, so new children must keep it.
            Writer.StartElement(Prefix, "sp");

            // useBgFill is written only when the model holds an explicit value. A null value
            // leaves the attribute out, so the reader applies its own default instead of a forced
            // false.
            if( shape.UseBackgroundFill != null )
                Writer.Attrib("useBgFill", TypeConverter.ToString(shape.UseBackgroundFill.Value));

            WriteNvSpPr(shape);

            // A new property writer is built for every shape. It gets the same prefixes,
            // relationships, image manager and DPI as this writer, so images referenced from the
            // fill are named through the shared ImageSaveManager.
            ShapePropertyWriter shapePropertyWriter = ShapePropertyWriter.Create(Writer, Prefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager, Dpi);
            shapePropertyWriter.Write(shape.ShapeProperty);

            // A null style writes nothing, because StyleWriter.Write returns early. A shape
            // without a style therefore ends right after spPr.
            StyleWriter.Write(Writer, Prefix, DrawingMLPrefix, shape.Style);

            Writer.EndElement();
        }

        /// <summary>
        /// 도형의 <nvSpPr> 요소를 출력한다.
        /// </summary>
        /// <param name="shape">도형.</param>
        private void WriteNvSpPr(Shape shape) {
            Type.Debug.AssertThrow(shape != null, Type.eErrorCode.Unknown);

            Writer.StartElement(Prefix, "nvSpPr");

            // Inside nvSpPr the order is cNvPr, then cNvSpPr, then nvPr. The shared NvPrWriter
            // supplies the first and last, and only the middle element is specific to shapes.
            NvPrWriter.WriteCNvPr(Writer, Prefix, shape);
            WriteCNvSpPr(shape);
            NvPrWriter.WriteNvPr(Writer, Prefix, shape);

            Writer.EndElement();
        }

        /// <summary>
        /// 도형의 <cNvSpPr> 요소를 출력한다.
        /// </summary>
        /// <param name="shape">도형.</param>
        private void WriteCNvSpPr(Shape shape) {
            Type.Debug.AssertThrow(shape != null, Type.eErrorCode.Unknown);

            Writer.StartElement(Prefix, "cNvSpPr");

            // txBox follows the same rule as useBgFill: it is written only when set, and a null
            // value omits it.
            if( shape.TxBox != null )
                Writer.Attrib("txBox", TypeConverter.ToString(shape.TxBox.Value));

            // The spLocks child is written after the txBox attribute. Attributes must be emitted
            // before any child element is started on the same element.
            WriteLocks(shape.Locks);

            Writer.EndElement();
        }

        /// <summary>
        /// 도형의 <spLocks> 요소를 출력한다.
        /// </summary>
        /// <param name="locks">잠금 플래그.</param>
        private void WriteLocks(Type.Flag<eLockType> locks) {
            // Null locks mean no spLocks element at all. A non-null flag set with no bits still
            // writes an empty spLocks element.
            if( locks == null )
                return;

            // spLocks always takes the DrawingML prefix, not the shape prefix. It belongs to the
            // a: namespace even when the surrounding sp element does not.
            Writer.StartElement(DrawingMLPrefix, "spLocks");

            // Each lock bit maps to a "no..." attribute that is written only as "true". Cleared
            // bits are left out rather than written as "false", so an unset lock and an explicit
            // false look the same in the output.
            if( locks[eLockType.noAdjustHandles] )
                Writer.Attrib("noAdjustHandles", "true");
            if( locks[eLockType.noChangeArrowheads] )
                Writer.Attrib("noChangeArrowheads", "true");
            if( locks[eLockType.noChangeAspect] )
                Writer.Attrib("noChangeAspect", "true");
            if( locks[eLockType.noChangeShapeType] )
                Writer.Attrib("noChangeShapeType", "true");
            if( locks[eLockType.noEditPoints] )
                Writer.Attrib("noEditPoints", "true");
            if( locks[eLockType.noGrp] )
                Writer.Attrib("noGrp", "true");
            if( locks[eLockType.noMove] )
                Writer.Attrib("noMove", "true");
            if( locks[eLockType.noResize] )
                Writer.Attrib("noResize", "true");
            if( locks[eLockType.noRot] )
                Writer.Attrib("noRot", "true");
            if( locks[eLockType.noSelect] )
                Writer.Attrib("noSelect", "true");
            if( locks[eLockType.noTextEdit] )
                Writer.Attrib("noTextEdit", "true");

            Writer.EndElement();
        }

        #endregion
    }
}
