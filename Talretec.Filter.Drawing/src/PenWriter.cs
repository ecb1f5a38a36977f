/*
 * Serializes a Pen as a DrawingML ln element. Line-level settings become attributes, and the fill,
 * dash, join and arrowheads follow as child elements. The instance keeps only the writer and the
 * prefix; the dpi arrives with each Write call, is used to scale the thickness and is passed on to
 * BrushWriter for the fill. Every setting is optional, so a pen with nothing set writes a bare ln
 * element, and a null pen writes nothing at all.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    internal sealed class PenWriter
    {
		private readonly XmlWriter writer;
        private readonly string drawingMLPrefix;

        private XmlWriter Writer
        {
            get { return this.writer; }
        }

        private string DrawingMLPrefix
        {
            get { return this.drawingMLPrefix; }
        }

        /// <summary>
        /// Private so that instances come only from Create; both arguments are asserted non-null.
        /// </summary>
        private PenWriter(XmlWriter writer, string drawingMLPrefix)
        {
            Debug.AssertThrow(writer != null, eErrorCode.Precondition);
            Debug.AssertThrow(drawingMLPrefix != null, eErrorCode.Precondition);

			this.writer = writer;
            this.drawingMLPrefix = drawingMLPrefix;
        }

        public static PenWriter Create(XmlWriter writer, string drawingMLPrefix)
        {
            return new PenWriter(writer, drawingMLPrefix);
        }
        
        /// <summary>
        /// All attributes of ln are added before the first child element is started, which is why
        /// algn, cap, cmpd and w come ahead of the brush.
        /// </summary>
        public void Write(Pen pen, int dpi)
        {
            if (pen == null)
                return;

            // Thickness is the only attribute that depends on dpi: LogicalToEmu scales it with the
            // dpi given to this call.
            this.Writer.StartElement(this.DrawingMLPrefix, "ln");
            {
                // ln.algn 정렬 설정
                if (pen.PenAlignStyle != null)
                    this.Writer.Attrib("algn", TypeConverter.ToString(pen.PenAlignStyle.Value));
                    
                // ln.cap 선끝 설정
                if (pen.LineCapStyle != null)
                    this.Writer.Attrib("cap", TypeConverter.ToString(pen.LineCapStyle.Value));

                // ln.cmpd 두께 구성 조건
                if (pen.CompoundStyle != null)
                    this.Writer.Attrib("cmpd", TypeConverter.ToString(pen.CompoundStyle.Value));

                // ln.w 두께 설정
                if (pen.Thickness != null)
                    this.Writer.Attrib("w", TypeConverter.ToString(UnitConverter.LogicalToEmu(pen.Thickness.Value,dpi)));

                // ln.*
                BrushWriter brushWriter = BrushWriter.Create(this.Writer, this.DrawingMLPrefix, this.DrawingMLPrefix);
                // The fill is the first child, written before prstDash and the join element.
                brushWriter.Write(pen.Brush,dpi);

                // ln.DashStyle 실선, 점선 설정
                if (pen.DashStyle != null)
                {
                    // The child order is fill, dash, join, head and tail.
                    this.Writer.StartElement(this.DrawingMLPrefix, "prstDash");
					// ln.prstDash.val
                    this.Writer.Attrib("val", TypeConverter.ToString(pen.DashStyle.Value));
                    this.Writer.EndElement();
                }
                
                // ln.LineJoinStyle
                if (pen.LineJoinStyle != null)
                {
                    // Only bevel, miter and round produce a join element; any other value reaches
                    // default, and no join child is written.
                    switch (pen.LineJoinStyle)
                    {
                        // Bevel 형식
                        case eLineJoinStyle.bevel:
                            this.Writer.StartElement(this.DrawingMLPrefix, "bevel");
                            this.Writer.EndElement();
                            break;
                    
                        // Miter 형식
                        case eLineJoinStyle.miter:
                            // lim is optional and is scaled as a ratio through RatioToEmu; without
                            // a MiterLimit the miter element is written bare.
                            this.Writer.StartElement(this.DrawingMLPrefix, "miter");
							// ln.miter.lim
                            if (pen.MiterLimit != null)
                                this.Writer.Attrib("lim", TypeConverter.ToString(UnitConverter.RatioToEmu(pen.MiterLimit.Value)));
                            this.Writer.EndElement();
                            break;

                        // Rounded 형식
                        case eLineJoinStyle.round:
                            this.Writer.StartElement(this.DrawingMLPrefix, "round");
                            this.Writer.EndElement();
                            break;

                        default:
                            break;
                    }
                }

                // ln.StartArrowStyle 시작 화살표 설정
                if (pen.StartArrowStyle != null)
                {
                    // The length and width styles count only when StartArrowStyle is set; if it is
                    // null, headEnd is skipped entirely and those styles are dropped.
                    this.Writer.StartElement(this.DrawingMLPrefix, "headEnd");
                    {
                        // ln.head.type
                        this.Writer.Attrib("type", TypeConverter.ToString(pen.StartArrowStyle.Value));

                        // ln.head.len 화살표 길이
                        if (pen.StartArrowLengthStyle != null)
                            this.Writer.Attrib("len", TypeConverter.ToString(pen.StartArrowLengthStyle.Value));

						// ln.head.w 화살표 너비
                        if (pen.StartArrowWidthStyle != null)
                            this.Writer.Attrib("w", TypeConverter.ToString(pen.StartArrowWidthStyle.Value));
                    }
                    this.Writer.EndElement();
                }

                // ln.LastArrowStyle 끝 화살표 설정
                if (pen.LastArrowStyle != null)
                {
                    // Mirrors headEnd for the line's last end and uses the Last arrow settings;
                    // the same rule applies, so no tail type means no tail length or width.
                    this.Writer.StartElement(this.DrawingMLPrefix, "tailEnd");
                    {
                        // ln.tail.type
                        this.Writer.Attrib("type", TypeConverter.ToString(pen.LastArrowStyle.Value));

                        // ln.tail.len 화살표 길이
                        if (pen.LastArrowLengthStyle != null)
                            this.Writer.Attrib("len", TypeConverter.ToString(pen.LastArrowLengthStyle.Value));

						// ln.tail.w 화살표 너비
                        if (pen.LastArrowWidthStyle != null)
                            this.Writer.Attrib("w", TypeConverter.ToString(pen.LastArrowWidthStyle.Value));
                    }
                    this.Writer.EndElement();
                }
            }
            this.Writer.EndElement();
        }
    }
}
