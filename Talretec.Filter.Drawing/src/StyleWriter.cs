using TalretecIO = Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing {
    /// <summary>
    /// 도형 스타일을 출력하는 역할을 한다.
    /// </summary>
    public static class StyleWriter {
        #region 연산

        /// <summary>
        /// 도형 스타일을 출력한다.
        /// </summary>
        /// <param name="writer">XML 출력 스트림.</param>
        /// <param name="prefix">스타일에서 쓰는 이름공간 접두사.</param>
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="style">도형 스타일.</param>
        public static void Write(TalretecIO.XmlWriter writer, string prefix, string drawingMLPrefix, Style style) {
            // A null style is allowed and produces no element. Inside a non-null style, however,
            // all four references are required, because WriteStyleRef asserts on null and FontRef
            // is dereferenced directly.
            if( style == null )
                return;

            writer.StartElement(prefix, "style");

            // The drawingML prefix is passed as both prefix arguments, so the reference elements
            // always land in the a: namespace. Only the outer style element uses the caller's
            // prefix.
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.LnRef, "lnRef");
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.FillRef, "fillRef");
            WriteStyleRef(writer, drawingMLPrefix, drawingMLPrefix, style.EffectRef, "effectRef");

            // fontRef is written inline rather than through WriteStyleRef because its Index and
            // Color come from the FontRef type, not from a StyleRef. The idx attribute and
            // optional colour child match the other references.
            writer.StartElement(drawingMLPrefix, "fontRef");
            writer.Attrib("idx", TypeConverter.ToString(style.FontRef.Index));
            if( style.FontRef.Color != null )
                ColorWriter.Write(writer, drawingMLPrefix, style.FontRef.Color);
            writer.EndElement();

            writer.EndElement();
        }

        /// <summary>
        /// 스타일 참조를 출력한다.
        /// </summary>
        /// <param name="writer">작성할 XML 스트림.</param>
        /// <param name="prefix">스타일에서 쓰는 이름공간 접두사.</param>
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="styleRef">스타일 참조.</param>
        /// <param name="elementName"><a:...> 요소의 이름.</param>
        public static void WriteStyleRef(TalretecIO.XmlWriter writer, string prefix, string drawingMLPrefix, StyleRef styleRef, string elementName) {
            Type.Debug.AssertThrow(styleRef != null && elementName != null, Type.eErrorCode.Unknown);

            writer.StartElement(prefix, elementName);
            // idx is written before the colour child. Attributes cannot follow a child element on
            // the same element.
            writer.Attrib("idx", TypeConverter.ToString(styleRef.Index));
            if( styleRef.Color != null )
                ColorWriter.Write(writer, drawingMLPrefix, styleRef.Color);
            writer.EndElement();
        }

        #endregion
    }
}
