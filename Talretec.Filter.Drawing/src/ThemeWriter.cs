using TalretecIO = Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;

namespace Talretec.Filter.Drawing {
    /// <summary>
    /// 테마 및 테마 재정의를 출력하는 역할을 한다.
    /// </summary>
    public sealed class ThemeWriter {
        #region 필드
        /// <summary>
        /// XML 출력 스트림.
        /// </summary>
        private readonly TalretecIO.XmlWriter writer;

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
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="relationPrefix">r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.</param>
        /// <param name="relationships">관계 객체.</param>
        /// <param name="imageSaveManager">이미지 저장 관리자.</param>
        /// <param name="dpi">이미지 출력의 DPI.</param>
        private ThemeWriter(TalretecIO.XmlWriter writer, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi) {
            // Unlike ShapeWriter, every dependency here is required. This is because format
            // schemes and default shapes may contain image fills that need relationships and image
            // names.
            Debug.AssertThrow(writer != null && drawingMLPrefix != null && relationPrefix != null && relationships != null && imageSaveManager != null, eErrorCode.Unknown);

            this.writer = writer;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }
        #endregion

        #region 생성
        /// <summary>
        /// 테마 쓰개를 생성한다.
        /// </summary>
        /// <param name="writer">XML 출력 스트림.</param>
        /// <param name="drawingMLPrefix"><a:...> 요소의 DrawingML 이름공간 접두사.</param>
        /// <param name="relationPrefix">r:embed 등에 쓰이는 관계 특성의 이름공간 접두사.</param>
        /// <param name="relationships">관계 객체.</param>
        /// <param name="imageSaveManager">이미지 저장 관리자.</param>
        /// <param name="dpi">이미지 출력의 DPI.</param>
        /// <returns>생성된 테마 쓰개.</returns>
        public static ThemeWriter Create(TalretecIO.XmlWriter writer, string drawingMLPrefix, string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi) {
            return new ThemeWriter(writer, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }
        #endregion

        #region 연산
        /// <summary>
        /// 테마를 출력한다.
        /// </summary>
        /// <param name="theme">테마.</param>
        public void Write(Theme theme) {
            Debug.AssertThrow(theme != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, "theme");

            if( theme.Name != null )
                Writer.Attrib("name", theme.Name);

            // The arguments are passed as colour, format, font, but WriteThemeElements writes
            // colour, font, format. That written order is what ends up in the output.
            WriteThemeElements(theme.ColorScheme, theme.FormatScheme, theme.FontScheme);
            // objectDefaults follows themeElements, as the schema order for a:theme requires.
            WriteObjectDefaults(theme.ObjectDefaults);

            Writer.EndElement();
        }

        /// <summary>
        /// 테마 재정의를 출력한다.
        /// </summary>
        /// <param name="themeOverride">테마 재정의.</param>
        public void WriteThemeOverride(ThemeOverride themeOverride) {
            Debug.AssertThrow(themeOverride != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, "themeOverride");

            // A theme override may omit any scheme, since each writer returns on null. A full
            // theme, by contrast, asserts that all three are present.
            WriteColorScheme(themeOverride.ColorScheme);
            WriteFontScheme(themeOverride.FontScheme);
            WriteFormatScheme(themeOverride.FormatScheme);

            Writer.EndElement();
        }

        /// <summary>
        /// 테마의 기본 개체를 출력한다.
        /// </summary>
        /// <param name="objectDefaults">테마 기본 개체.</param>
        private void WriteObjectDefaults(ObjectDefaults objectDefaults) {
            if( objectDefaults == null )
                return;

            Writer.StartElement(DrawingMLPrefix, "objectDefaults");

            // The default shapes are written in the schema order shape, line, text, and missing
            // ones are skipped. Each element name comes from TypeConverter, so the model's enum and
            // the XML name stay tied together.
            WriteDefaultShapeDefinition(objectDefaults[eDefaultType.spDef], TypeConverter.ToString(eDefaultType.spDef));
            WriteDefaultShapeDefinition(objectDefaults[eDefaultType.lnDef], TypeConverter.ToString(eDefaultType.lnDef));
            WriteDefaultShapeDefinition(objectDefaults[eDefaultType.txDef], TypeConverter.ToString(eDefaultType.txDef));

            Writer.EndElement();
        }

        /// <summary>
        /// 테마의 기본 도형 정의를 출력한다.
        /// </summary>
        /// <param name="def">테마의 기본 도형 정의.</param>
        /// <param name="elementName">요소 이름.</param>
        private void WriteDefaultShapeDefinition(DefaultShapeDefinition def, string elementName) {
            Debug.AssertThrow(elementName != null, eErrorCode.Unknown);

            if( def == null )
                return;

            Writer.StartElement(DrawingMLPrefix, elementName);

            // The shape property writer gets the DrawingML prefix for both prefixes, because
            // inside a theme every element is in the a: namespace.
            ShapePropertyWriter writer = ShapePropertyWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager, Dpi);
            writer.Write(def.ShapeProperty);

            // Empty bodyPr and lstStyle are always written between spPr and style. The default
            // shape definition only carries shape properties and style, so the text parts have
            // nothing to hold.
            Writer.StartElement(DrawingMLPrefix, "bodyPr");
            Writer.EndElement();

            Writer.StartElement(DrawingMLPrefix, "lstStyle");
            Writer.EndElement();

            StyleWriter.Write(Writer, DrawingMLPrefix, DrawingMLPrefix, def.Style);

            Writer.EndElement();
        }

        /// <summary>
        /// 테마 요소를 출력한다.
        /// </summary>
        /// <param name="colorScheme">색상표.</param>
        /// <param name="formatScheme">서식표.</param>
        /// <param name="fontScheme">글꼴표.</param>
        private void WriteThemeElements(ColorScheme colorScheme, FormatScheme formatScheme, FontScheme fontScheme) {
            // A full theme requires all three schemes. The null checks inside the scheme writers
            // only matter for overrides.
            Debug.AssertThrow(colorScheme != null && formatScheme != null && fontScheme != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, "themeElements");

            WriteColorScheme(colorScheme);
            WriteFontScheme(fontScheme);
            WriteFormatScheme(formatScheme);

            Writer.EndElement();
        }

        /// <summary>
        /// 색상표를 출력한다.
        /// </summary>
        /// <param name="colorScheme">색상표.</param>
        private void WriteColorScheme(ColorScheme colorScheme) {
            if( colorScheme == null )
                return;

            Writer.StartElement(DrawingMLPrefix, "clrScheme");
            // The name attribute is written without a null check, unlike the theme and format
            // scheme names. Here it is expected to be present.
            Writer.Attrib("name", colorScheme.Name);

            // All twelve slots are written in the schema's fixed order, ending with the hyperlink
            // colour before the followed hyperlink colour. Each slot must hold a colour, because
            // WriteSchemeColor asserts on null.
            WriteSchemeColor(colorScheme[eColorSchemeType.dk1], TypeConverter.ToString(eColorSchemeType.dk1));
            WriteSchemeColor(colorScheme[eColorSchemeType.lt1], TypeConverter.ToString(eColorSchemeType.lt1));
            WriteSchemeColor(colorScheme[eColorSchemeType.dk2], TypeConverter.ToString(eColorSchemeType.dk2));
            WriteSchemeColor(colorScheme[eColorSchemeType.lt2], TypeConverter.ToString(eColorSchemeType.lt2));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent1], TypeConverter.ToString(eColorSchemeType.accent1));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent2], TypeConverter.ToString(eColorSchemeType.accent2));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent3], TypeConverter.ToString(eColorSchemeType.accent3));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent4], TypeConverter.ToString(eColorSchemeType.accent4));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent5], TypeConverter.ToString(eColorSchemeType.accent5));
            WriteSchemeColor(colorScheme[eColorSchemeType.accent6], TypeConverter.ToString(eColorSchemeType.accent6));
            WriteSchemeColor(colorScheme[eColorSchemeType.hlink], TypeConverter.ToString(eColorSchemeType.hlink));
            WriteSchemeColor(colorScheme[eColorSchemeType.folHlink], TypeConverter.ToString(eColorSchemeType.folHlink));

            Writer.EndElement();
        }

        /// <summary>
        /// 색상을 이용하여 개체 색상을 출력한다.
        /// </summary>
        /// <param name="color">색상.</param>
        /// <param name="elementName">요소 이름.</param>
        private void WriteSchemeColor(Color color, string elementName) {
            Debug.AssertThrow(color != null && elementName != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, elementName);
            ColorWriter.Write(Writer, DrawingMLPrefix, color);
            Writer.EndElement();
        }

        /// <summary>
        /// 서식표를 출력한다.
        /// </summary>
        /// <param name="formatScheme">서식표.</param>
        private void WriteFormatScheme(FormatScheme formatScheme) {
            if( formatScheme == null )
                return;

            // These checks use the Ignorable error code. A missing style is flagged, but the write
            // continues, and the later writers receive the null.
            Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.subtle] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.moderate] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.BrushStyles[eFormatSchemeType.intense] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.subtle] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.moderate] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.PenStyles[eFormatSchemeType.intense] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.subtle] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.moderate] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.EffectStyles[eFormatSchemeType.intense] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.subtle] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.moderate] != null, eErrorCode.Ignorable);
            Debug.AssertThrow(formatScheme.BackgroundStyles[eFormatSchemeType.intense] != null, eErrorCode.Ignorable);

            Writer.StartElement(DrawingMLPrefix, "fmtScheme");

            if( formatScheme.Name != null )
                Writer.Attrib("name", formatScheme.Name);

            // Each list holds exactly three entries, in the order subtle, moderate, intense. That
            // position is what style indexes in shapes refer to, so the order must not change.
            Writer.StartElement(DrawingMLPrefix, "fillStyleLst");
            BrushWriter brushWriter = BrushWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
            brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.subtle], Dpi);
            brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.moderate], Dpi);
            brushWriter.Write(formatScheme.BrushStyles[eFormatSchemeType.intense], Dpi);
            Writer.EndElement();

            Writer.StartElement(DrawingMLPrefix, "lnStyleLst");
            PenWriter penWriter = PenWriter.Create(Writer, DrawingMLPrefix);
            penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.subtle], Dpi);
            penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.moderate], Dpi);
            penWriter.Write(formatScheme.PenStyles[eFormatSchemeType.intense], Dpi);
            Writer.EndElement();

            Writer.StartElement(DrawingMLPrefix, "effectStyleLst");
            WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.subtle]);
            WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.moderate]);
            WriteEffectStyle(formatScheme.EffectStyles[eFormatSchemeType.intense]);
            Writer.EndElement();

            Writer.StartElement(DrawingMLPrefix, "bgFillStyleLst");
            // A separate brush writer serves the background list. It is built with the same
            // arguments as the fill writer, so images resolve through the same relationships and
            // image manager.
            BrushWriter backgroundBrushWriter = BrushWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
            backgroundBrushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.subtle], Dpi);
            backgroundBrushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.moderate], Dpi);
            backgroundBrushWriter.Write(formatScheme.BackgroundStyles[eFormatSchemeType.intense], Dpi);
            Writer.EndElement();

            Writer.EndElement();
        }

        /// <summary>
        /// 효과 스타일을 출력한다.
        /// </summary>
        /// <param name="effectStyle">출력할 효과 스타일.</param>
        private void WriteEffectStyle(EffectStyle effectStyle) {
            Debug.AssertThrow(effectStyle != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, "effectStyle");

            EffectWriter writer = EffectWriter.Create(Writer, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
            writer.WriteEffects(effectStyle.Effects, Dpi);

            Writer.EndElement();
        }

        /// <summary>
        /// 글꼴표를 출력한다.
        /// </summary>
        /// <param name="fontScheme">글꼴표.</param>
        private void WriteFontScheme(FontScheme fontScheme) {
            if( fontScheme == null )
                return;

            Writer.StartElement(DrawingMLPrefix, "fontScheme");
            Writer.Attrib("name", fontScheme.Name);

            WriteFonts(fontScheme.Major, "majorFont");
            WriteFonts(fontScheme.Minor, "minorFont");

            Writer.EndElement();
        }

        /// <summary>
        /// 글꼴을 출력한다.
        /// </summary>
        /// <param name="fonts">글꼴.</param>
        /// <param name="elementName">요소 이름.</param>
        private void WriteFonts(Fonts fonts, string elementName) {
            Debug.AssertThrow(fonts != null, eErrorCode.Unknown);
            Debug.AssertThrow(elementName != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, elementName);

            WriteTextFont(fonts.Latin, "latin");
            WriteTextFont(fonts.Ea, "ea");
            WriteTextFont(fonts.Cs, "cs");

            // Supplemental fonts follow the latin, ea and cs fonts in collection order. Each one
            // becomes an empty font element that carries script and typeface.
            foreach( SupplementalFont supFont in fonts.SupplementalFonts ) {
                Writer.StartElement(DrawingMLPrefix, "font", TalretecIO.Attrib.Create("script", supFont.Script), TalretecIO.Attrib.Create("typeface", supFont.Typeface));
                Writer.EndElement();
            }

            Writer.EndElement();
        }

        /// <summary>
        /// 서식 있는 글꼴을 출력한다.
        /// </summary>
        /// <param name="font">서식 있는 글꼴.</param>
        /// <param name="elementName">요소 이름.</param>
        private void WriteTextFont(TextFont font, string elementName) {
            Debug.AssertThrow(font != null, eErrorCode.Unknown);
            Debug.AssertThrow(elementName != null, eErrorCode.Unknown);

            Writer.StartElement(DrawingMLPrefix, elementName);
            // charset and pitchFamily are written as their integer values. An unset charset,
            // panose or pitch family omits the attribute, but typeface is always written.
            if( font.Charset != null )
                Writer.Attrib("charset", TypeConverter.ToString(font.Charset.Value));
            if( font.Panose != null )
                Writer.Attrib("panose", TypeConverter.ToString(font.Panose.Value));
            if( font.PitchFamily != null )
                Writer.Attrib("pitchFamily", TypeConverter.ToString(font.PitchFamily.Value));
            Writer.Attrib("typeface", font.Typeface);
            Writer.EndElement();
        }
        #endregion
    }
}
