/*
 * Represents a drawing color as one of six kinds: RGB bytes, a scheme value, a system value, a
 * preset value, scRGB floats or HSL. The kind is kept in a readonly type field, and a private
 * payload object holds a nested value class that matches it. Static factories build each instance
 * and set the payload once; for RGB and scheme colors they can also fill a ColorEffect from
 * key/value pairs. The many static properties call those factories, so every read yields a new
 * instance. Typed getters return null unless the stored kind matches, and Equals with the == and
 * != operators compares kind, effect and the kind's own values rather than references.
 */
namespace Talretec.Model.Drawing
{
    using System;

    using Talretec.Type;
    using Talretec.Util;

    /// <summary>
    /// 색상 정보를 나타낸다.
    /// </summary>
    /// <seealso href="slides/_online/dml-main:ED1E1BF5-DDBE-4F94-AA60-2E3146F3F300#spec-aliceblue">색상</seealso>
    public sealed class Color
    {
        /// <summary>
        /// Set once by the private constructor and never changed afterwards. Every typed getter and
        /// the Equals switch branch on it, so it must always agree with the runtime class held in
        /// ColorInfo.
        /// </summary>
        private readonly eColorType type;
        /// <summary>
        /// Callers should check this kind before reading the typed getters, because every getter
        /// that does not belong to the current kind returns null.
        /// </summary>
        public eColorType Type { get { return this.type; } }

        /// <summary>
        /// Holds one of RgbColor, SchemeColor, SystemColor, PresetColor, ScRgbColor or HslColor,
        /// matching type. In this class it is assigned only by the factories, right after
        /// construction. The getters read it with an as cast, so if it ever held a class that did
        /// not match type, the cast would yield null and the member access would throw
        /// NullReferenceException.
        /// </summary>
        private object ColorInfo { get; set; }

        /// <summary>
        /// Returns null for any kind other than srgbClr, so a null R means the color is not an RGB
        /// color rather than a zero channel. For an RGB color the byte comes from the RgbColor
        /// payload; for example CreateFromRgb(255, 128, 0) gives R 255, G 128 and B 0.
        /// </summary>
        public byte? R { get { if (this.Type != eColorType.srgbClr) return null; return (this.ColorInfo as RgbColor).R; } }
        public byte? G { get { if (this.Type != eColorType.srgbClr) return null; return (this.ColorInfo as RgbColor).G; } }
        public byte? B { get { if (this.Type != eColorType.srgbClr) return null; return (this.ColorInfo as RgbColor).B; } }

        /// <summary>
        /// These three getters share one pattern: null unless Type is the matching kind (schemeClr,
        /// sysClr or prstClr), otherwise the enum value held by the payload. Equals compares
        /// through them, so two scheme colors match when both return the same eSchemeType.
        /// </summary>
        public eSchemeType? SchemeValue { get { if (this.Type != eColorType.schemeClr) return null; return (this.ColorInfo as SchemeColor).Value; } }
        public eSystemType? SystemValue { get { if (this.Type != eColorType.sysClr) return null; return (this.ColorInfo as SystemColor).Value; } }
        public ePresetType? PresetValue { get { if (this.Type != eColorType.prstClr) return null; return (this.ColorInfo as PresetColor).Value; } }

        /// <summary>
        /// The scRGB channels are floats that ScRgbColor has already passed through MathUtil.Clamp
        /// with the bounds 0 and 1. Like the byte channels, they are null for any other kind.
        /// </summary>
        public float? ScR { get { if (this.Type != eColorType.scrgbClr) return null; return (this.ColorInfo as ScRgbColor).R; } }
        public float? ScG { get { if (this.Type != eColorType.scrgbClr) return null; return (this.ColorInfo as ScRgbColor).G; } }
        public float? ScB { get { if (this.Type != eColorType.scrgbClr) return null; return (this.ColorInfo as ScRgbColor).B; } }

        /// <summary>
        /// H returns the Degree object stored in HslColor, and a plain null stands for a non-HSL
        /// kind, since Degree accepts null. S and L are nullable floats that went through
        /// MathUtil.Clamp with bounds 0 and 1 at construction.
        /// </summary>
        public Degree H { get { if (this.Type != eColorType.hslClr) return null; return (this.ColorInfo as HslColor).H; } }
        public float? S { get { if (this.Type != eColorType.hslClr) return null; return (this.ColorInfo as HslColor).S; } }
        public float? L { get { if (this.Type != eColorType.hslClr) return null; return (this.ColorInfo as HslColor).L; } }

        /// <summary>
        /// Null for colors built by the predefined properties, CreateFromScRgb and CreateFromHsl.
        /// For CreateFromRgb and the public CreateFromScheme it is null only when null is passed
        /// explicitly as the effects array. It is publicly settable, and Equals treats a null
        /// effect and a non-null one as different colors.
        /// </summary>
        public ColorEffect ColorEffect { get; set; }

        /// <summary>
        /// Private, so instances come only from the static factories, which are the only places
        /// that pair a type with its payload.
        /// </summary>
        private Color(eColorType type)
        {
            this.type = type;
        }

        /// <summary>
        /// RGB 값으로 색상을 생성한다.
        /// </summary>
        /// <param name="r">적색 값</param>
        /// <param name="g">녹색 값</param>
        /// <param name="b">청색 값</param>
        /// <param name="effects">색상 효과</param>
        /// <returns>색상</returns>
        public static Color CreateFromRgb(byte r, byte g, byte b, params MapPair<eColorEffectType, float>[] effects)
        {
            var color = new Color(eColorType.srgbClr);
            // The payload class must match the kind given to the constructor on the line above,
            // because the R, G and B getters cast ColorInfo to RgbColor.
            color.ColorInfo = RgbColor.Create(r, g, b);

            // A params array is not null when the caller lists zero or more pairs.
            // CreateFromRgb(1, 2, 3) therefore passes an empty array and still gets an empty
            // ColorEffect attached; only an explicit null argument skips this block and leaves
            // ColorEffect null.
            if (effects != null)
            {
                // A new ColorEffect is made on each call, so colors built here never share one
                // effect instance.
                ColorEffect colorEffect = Talretec.Model.Drawing.ColorEffect.Create();
                foreach (var effect in effects)
                {
                    // Each pair is checked with Debug.AssertThrow before its Key is read, since
                    // the loop dereferences every element of the array.
                    Debug.AssertThrow(effect != null);
                    // Pairs are written through the ColorEffect indexer in array order, so when a
                    // key appears twice its later value is the last one assigned.
                    colorEffect[effect.Key] = effect.Value;
                }

                // Attached only after all pairs are written, so the returned color carries the
                // finished effect.
                color.ColorEffect = colorEffect;
            }
            

            // The result holds the RGB kind, an RgbColor payload and, unless effects was null, its
            // own ColorEffect.
            return color;
        }

        /// <summary>
        /// Effect-free scheme factory used by the predefined scheme properties. For a single
        /// argument inside this class, overload resolution picks it over the public params
        /// overload, because a method applicable in normal form is preferred over one that needs
        /// params expansion.
        /// </summary>
        private static Color CreateFromScheme(eSchemeType val)
        {
            var color = new Color(eColorType.schemeClr);
            color.ColorInfo = SchemeColor.Create(val);
            return color;
        }

        /// <summary>
        /// Public scheme factory that handles effects the same way as CreateFromRgb. Called from
        /// outside with only a scheme value, it still attaches an empty ColorEffect, unlike the
        /// predefined properties, which use the private overload and leave it null.
        /// </summary>
        public static Color CreateFromScheme(eSchemeType val, params MapPair<eColorEffectType, float>[] effects)
        {
            var color = new Color(eColorType.schemeClr);
            color.ColorInfo = SchemeColor.Create(val);

            // Same null rule as in CreateFromRgb: only an explicit null array leaves ColorEffect
            // unset.
            if (effects != null)
            {
                ColorEffect colorEffect = Talretec.Model.Drawing.ColorEffect.Create();
                foreach (var effect in effects)
                {
                    // Checks each pair before Key is read, as in CreateFromRgb.
                    Debug.AssertThrow(effect != null);
                    colorEffect[effect.Key] = effect.Value;
                }

                color.ColorEffect = colorEffect;
            }

            return color;
        }

        /// <summary>
        /// Backs the system-color properties. It takes no effect argument, so these colors start
        /// with a null ColorEffect.
        /// </summary>
        private static Color CreateFromSystem(eSystemType val)
        {
            var color = new Color(eColorType.sysClr);
            color.ColorInfo = SystemColor.Create(val);
            return color;
        }

        /// <summary>
        /// Backs the preset-color properties in the same way and leaves ColorEffect null.
        /// </summary>
        private static Color CreateFromPreset(ePresetType val)
        {
            var color = new Color(eColorType.prstClr);
            color.ColorInfo = PresetColor.Create(val);
            return color;
        }

        /// <summary>
        /// ScRGB 값으로 색상을 생성한다.
        /// </summary>
        /// <param name="r">적색 값</param>
        /// <param name="g">녹색 값</param>
        /// <param name="b">청색 값</param>
        /// <returns>색상</returns>
        public static Color CreateFromScRgb(float r, float g, float b)
        {
            // No effect set is created here. The float channels are passed on unchanged and
            // clamped by the ScRgbColor constructor.
            var color = new Color(eColorType.scrgbClr);
            color.ColorInfo = ScRgbColor.Create(r, g, b);
            return color;
        }

        /// <summary>
        /// HSL 값으로 색상을 생성한다.
        /// </summary>
        /// <param name="h">색상 값</param>
        /// <param name="s">채도 값</param>
        /// <param name="l">휘도 값</param>
        /// <returns>색상</returns>
        public static Color CreateFromHsl(Degree h, float s, float l)
        {
            // The Degree value is handed to HslColor, whose constructor checks that it is not
            // null; S and L are clamped there, not here.
            var color = new Color(eColorType.hslClr);
            color.ColorInfo = HslColor.Create(h, s, l);
            return color;
        }

        #region 미리 정의된 색상

        /// <summary>
        /// 강조 1색;
        /// </summary>
        public static Color Accent1 { get { return CreateFromScheme(eSchemeType.accent1); } }

        /// <summary>
        /// 강조 2색;
        /// </summary>
        public static Color Accent2 { get { return CreateFromScheme(eSchemeType.accent2); } }

        /// <summary>
        /// 강조 3색;
        /// </summary>
        public static Color Accent3 { get { return CreateFromScheme(eSchemeType.accent3); } }

        /// <summary>
        /// 강조 4색;
        /// </summary>
        public static Color Accent4 { get { return CreateFromScheme(eSchemeType.accent4); } }

        /// <summary>
        /// 강조 5색;
        /// </summary>
        public static Color Accent5 { get { return CreateFromScheme(eSchemeType.accent5); } }

        /// <summary>
        /// 강조 6색;
        /// </summary>
        public static Color Accent6 { get { return CreateFromScheme(eSchemeType.accent6); } }

        /// <summary>
        /// 배경 1색;
        /// </summary>
        public static Color Bg1 { get { return CreateFromScheme(eSchemeType.bg1); } }

        /// <summary>
        /// 배경 2색;
        /// </summary>
        public static Color Bg2 { get { return CreateFromScheme(eSchemeType.bg2); } }

        /// <summary>
        /// 어두운 1색;
        /// </summary>
        public static Color Dk1 { get { return CreateFromScheme(eSchemeType.dk1); } }

        /// <summary>
        /// 어두운 2색;
        /// </summary>
        public static Color Dk2 { get { return CreateFromScheme(eSchemeType.dk2); } }

        
        /// <summary>
        /// Scheme color for folHlink. Like every predefined property it builds a new Color on each
        /// read, so changing the ColorEffect of one result affects no later read.
        /// </summary>
        public static Color FolHlink { get { return CreateFromScheme(eSchemeType.folHlink); } }

        /// <summary>
        /// 하이퍼링크 색;
        /// 링크 표시한 적이 없는 하이퍼링크
        /// </summary>
        /// <seealso href="slides/_online/drml_platform_theme#AD39BE17-CAB7-4816-9A9A-3A3333B74877">http://msdn.microsoft.com/ko-kr/library/documentformat.openxml.drawing.hyperlink.aspx</seealso>
        public static Color Hlink { get { return CreateFromScheme(eSchemeType.hlink); } }

        /// <summary>
        /// 밝은 1색;
        /// </summary>
        public static Color Lt1 { get { return CreateFromScheme(eSchemeType.lt1); } }

        /// <summary>
        /// 밝은 2색;
        /// </summary>
        public static Color Lt2 { get { return CreateFromScheme(eSchemeType.lt2); } }

        
        /// <summary>
        /// Scheme color for phClr, built afresh on each read through the private effect-free
        /// overload.
        /// </summary>
        public static Color PhClr { get { return CreateFromScheme(eSchemeType.phClr); } }

        /// <summary>
        /// 본문/배경 글자색 1;
        /// </summary>
        public static Color Tx1 { get { return CreateFromScheme(eSchemeType.tx1); } }

        /// <summary>
        /// 본문/배경 글자색 2;
        /// </summary>
        public static Color Tx2 { get { return CreateFromScheme(eSchemeType.tx2); } }

        /// <summary>
        /// 3차원 형상의 어두운 색.
        /// </summary>
        public static Color _3dDkShadow { get { return CreateFromSystem(eSystemType._3dDkShadow); } }

        /// <summary>
        /// 3차원 형상의 밝은 면.
        /// </summary>
        public static Color _3dLight { get { return CreateFromSystem(eSystemType._3dLight); } }

        
        /// <summary>
        /// System color activeBorder. These system properties go through CreateFromSystem, so Type
        /// is sysClr and only SystemValue is non-null.
        /// </summary>
        public static Color ActiveBorder { get { return CreateFromSystem(eSystemType.activeBorder); } }

        
        /// <summary>
        /// System color activeCaption, a new instance on each read. Two reads give different
        /// objects, but == reports them equal through Equals.
        /// </summary>
        public static Color ActiveCaption { get { return CreateFromSystem(eSystemType.activeCaption); } }

        
        /// <summary>
        /// System color appWorkspace, with a null ColorEffect.
        /// </summary>
        public static Color AppWorkspace { get { return CreateFromSystem(eSystemType.appWorkspace); } }

        /// <summary>
        /// 데스크탑 또는 MDI 프로그램의 배경색.
        /// </summary>
        public static Color Background { get { return CreateFromSystem(eSystemType.background); } }

        /// <summary>
        /// 단추 표면 색상.
        /// </summary>
        public static Color BtnFace { get { return CreateFromSystem(eSystemType.btnFace); } }

        /// <summary>
        /// 밝은 강조 표시.
        /// </summary>
        public static Color BtnHighlight { get { return CreateFromSystem(eSystemType.btnHighlight); } }

        /// <summary>
        /// 어두운 처리 효과(강조 표시 색상의 그림자).
        /// </summary>
        public static Color BtnShadow { get { return CreateFromSystem(eSystemType.btnShadow); } }

        /// <summary>
        /// 단추 글꼴 색상.
        /// </summary>
        public static Color BtnText { get { return CreateFromSystem(eSystemType.btnText); } }

        /// <summary>
        /// 캡션바의 글꼴 색상.
        /// </summary>
        public static Color CaptionText { get { return CreateFromSystem(eSystemType.captionText); } }

        /// <summary>
        /// 활성 창 캡션 바의 그라디언트 색상.
        /// </summary>
        public static Color GradientActiveCaption { get { return CreateFromSystem(eSystemType.gradientActiveCaption); } }

        /// <summary>
        /// 비활성 창 캡션 바의 그라디언트 색상.
        /// </summary>
        public static Color GradientInactiveCaption { get { return CreateFromSystem(eSystemType.gradientInactiveCaption); } }

        /// <summary>
        /// 사용할 수 없는(비활성) 텍스트.
        /// </summary>
        public static Color GrayText { get { return CreateFromSystem(eSystemType.grayText); } }

        /// <summary>
        /// 항목을 선택할 때 사용하는 항목의 배경 색상을 강조 표시합니다.
        /// </summary>
        public static Color Highlight { get { return CreateFromSystem(eSystemType.highlight); } }

        /// <summary>
        /// 항목을 선택할 때 사용하는 항목의 전경 색상을 강조 표시합니다.
        /// </summary>
        public static Color HighlightText { get { return CreateFromSystem(eSystemType.highlightText); } }

        /// <summary>
        /// 링크에 사용되는 밝은 색상.
        /// </summary>
        public static Color HotLight { get { return CreateFromSystem(eSystemType.hotLight); } }

        /// <summary>
        /// 비활성 창의 테두리 색상.
        /// </summary>
        public static Color InactiveBorder { get { return CreateFromSystem(eSystemType.inactiveBorder); } }

        /// <summary>
        /// 비활성 창의 캡션 색상.
        /// </summary>
        public static Color InactiveCaption { get { return CreateFromSystem(eSystemType.inactiveCaption); } }

        /// <summary>
        /// 비활성 캡션에 사용된 글꼴의 색상.
        /// </summary>
        public static Color InactiveCaptionText { get { return CreateFromSystem(eSystemType.inactiveCaptionText); } }

        /// <summary>
        /// 툴팁 배경 색상.
        /// </summary>
        public static Color InfoBk { get { return CreateFromSystem(eSystemType.infoBk); } }

        /// <summary>
        /// 툴팁 텍스트 색상.
        /// </summary>
        public static Color InfoText { get { return CreateFromSystem(eSystemType.infoText); } }

        /// <summary>
        /// 메뉴의 배경 색상.
        /// </summary>
        public static Color Menu { get { return CreateFromSystem(eSystemType.menu); } }

        
        /// <summary>
        /// System color menuBar, created anew on each read.
        /// </summary>
        public static Color MenuBar { get { return CreateFromSystem(eSystemType.menuBar); } }

        
        /// <summary>
        /// System color menuHighlight, created anew on each read.
        /// </summary>
        public static Color MenuHighlight { get { return CreateFromSystem(eSystemType.menuHighlight); } }

        /// <summary>
        /// 메뉴의 텍스트 색상.
        /// </summary>
        public static Color MenuText { get { return CreateFromSystem(eSystemType.menuText); } }

        /// <summary>
        /// System color scrollBar. Reading it twice and comparing with == goes through Equals,
        /// which matches on sysClr and the same eSystemType.
        /// </summary>
        public static Color ScrollBar { get { return CreateFromSystem(eSystemType.scrollBar); } }

        /// <summary>
        /// 창 내부의 배경색.
        /// </summary>
        public static Color Window { get { return CreateFromSystem(eSystemType.window); } }

        /// <summary>
        /// 창 프레임 색.
        /// </summary>
        public static Color WindowFrame { get { return CreateFromSystem(eSystemType.windowFrame); } }

        /// <summary>
        /// 창 내의 텍스트 색상.
        /// </summary>
        public static Color WindowText { get { return CreateFromSystem(eSystemType.windowText); } }

        /// <summary>
        /// AliceBlue 색상.
        /// </summary>
        /// <seealso href="slides/_online/dml-main:ED1E1BF5-DDBE-4F94-AA60-2E3146F3F300#spec-aliceblue">AliceBlue 색상</seealso>
        public static Color AliceBlue { get { return CreateFromPreset(ePresetType.aliceBlue); } }

        
        /// <summary>
        /// Preset color antiqueWhite. As with all preset properties, Type is prstClr and only
        /// PresetValue carries data.
        /// </summary>
        public static Color AntiqueWhite { get { return CreateFromPreset(ePresetType.antiqueWhite); } }

        
        /// <summary>
        /// Preset color aqua, built afresh on each read.
        /// </summary>
        public static Color Aqua { get { return CreateFromPreset(ePresetType.aqua); } }

        /// <summary>
        /// Preset color aquamarine. Two preset colors are equal only when their ePresetType values
        /// are equal, and no RGB comparison is made across kinds, so a preset color never equals an
        /// RGB color.
        /// </summary>
        public static Color Aquamarine { get { return CreateFromPreset(ePresetType.aquamarine); } }

        /// <summary>
        /// Azure.
        /// </summary>
        public static Color Azure { get { return CreateFromPreset(ePresetType.azure); } }

        /// <summary>
        /// Beige.
        /// </summary>
        public static Color Beige { get { return CreateFromPreset(ePresetType.beige); } }

        /// <summary>
        /// Bisque.
        /// </summary>
        public static Color Bisque { get { return CreateFromPreset(ePresetType.bisque); } }

        /// <summary>
        /// Black.
        /// </summary>
        public static Color Black { get { return CreateFromPreset(ePresetType.black); } }

        /// <summary>
        /// BlanchedAlmond.
        /// </summary>
        public static Color BlanchedAlmond { get { return CreateFromPreset(ePresetType.blanchedAlmond); } }

        /// <summary>
        /// Blue.
        /// </summary>
        public static Color Blue { get { return CreateFromPreset(ePresetType.blue); } }

        /// <summary>
        /// BlueViolet.
        /// </summary>
        public static Color BlueViolet { get { return CreateFromPreset(ePresetType.blueViolet); } }

        /// <summary>
        /// Brown.
        /// </summary>
        public static Color Brown { get { return CreateFromPreset(ePresetType.brown); } }

        /// <summary>
        /// BurlyWood.
        /// </summary>
        public static Color BurlyWood { get { return CreateFromPreset(ePresetType.burlyWood); } }

        /// <summary>
        /// CadetBlue.
        /// </summary>
        public static Color CadetBlue { get { return CreateFromPreset(ePresetType.cadetBlue); } }

        /// <summary>
        /// Chocolate.
        /// </summary>
        public static Color Chocolate { get { return CreateFromPreset(ePresetType.chocolate); } }

        /// <summary>
        /// Coral.
        /// </summary>
        public static Color Coral { get { return CreateFromPreset(ePresetType.coral); } }

        /// <summary>
        /// CornflowerBlue.
        /// </summary>
        public static Color CornflowerBlue { get { return CreateFromPreset(ePresetType.cornflowerBlue); } }

        /// <summary>
        /// Cornsilk.
        /// </summary>
        public static Color Cornsilk { get { return CreateFromPreset(ePresetType.cornsilk); } }

        /// <summary>
        /// Crimson.
        /// </summary>
        public static Color Crimson { get { return CreateFromPreset(ePresetType.crimson); } }

        /// <summary>
        /// Cyan.
        /// </summary>
        public static Color Cyan { get { return CreateFromPreset(ePresetType.cyan); } }

        /// <summary>
        /// DeepPink.
        /// </summary>
        public static Color DeepPink { get { return CreateFromPreset(ePresetType.deepPink); } }

        /// <summary>
        /// DeepSkyBlue.
        /// </summary>
        public static Color DeepSkyBlue { get { return CreateFromPreset(ePresetType.deepSkyBlue); } }

        /// <summary>
        /// DimGray.
        /// </summary>
        public static Color DimGray { get { return CreateFromPreset(ePresetType.dimGray); } }

        /// <summary>
        /// DkBlue.
        /// </summary>
        public static Color DkBlue { get { return CreateFromPreset(ePresetType.dkBlue); } }

        /// <summary>
        /// DkCyan.
        /// </summary>
        public static Color DkCyan { get { return CreateFromPreset(ePresetType.dkCyan); } }

        /// <summary>
        /// DkGoldenrod.
        /// </summary>
        public static Color DkGoldenrod { get { return CreateFromPreset(ePresetType.dkGoldenrod); } }

        /// <summary>
        /// DkGray.
        /// </summary>
        public static Color DkGray { get { return CreateFromPreset(ePresetType.dkGray); } }

        /// <summary>
        /// DkGreen.
        /// </summary>
        public static Color DkGreen { get { return CreateFromPreset(ePresetType.dkGreen); } }

        /// <summary>
        /// DkKhaki.
        /// </summary>
        public static Color DkKhaki { get { return CreateFromPreset(ePresetType.dkKhaki); } }

        /// <summary>
        /// DkMagenta.
        /// </summary>
        public static Color DkMagenta { get { return CreateFromPreset(ePresetType.dkMagenta); } }

        /// <summary>
        /// DkOliveGreen.
        /// </summary>
        public static Color DkOliveGreen { get { return CreateFromPreset(ePresetType.dkOliveGreen); } }

        /// <summary>
        /// DkOrange.
        /// </summary>
        public static Color DkOrange { get { return CreateFromPreset(ePresetType.dkOrange); } }

        /// <summary>
        /// DkOrchid.
        /// </summary>
        public static Color DkOrchid { get { return CreateFromPreset(ePresetType.dkOrchid); } }

        /// <summary>
        /// DkRed.
        /// </summary>
        public static Color DkRed { get { return CreateFromPreset(ePresetType.dkRed); } }

        /// <summary>
        /// DkSalmon.
        /// </summary>
        public static Color DkSalmon { get { return CreateFromPreset(ePresetType.dkSalmon); } }

        /// <summary>
        /// DkSeaGreen.
        /// </summary>
        public static Color DkSeaGreen { get { return CreateFromPreset(ePresetType.dkSeaGreen); } }

        /// <summary>
        /// DkSlateBlue.
        /// </summary>
        public static Color DkSlateBlue { get { return CreateFromPreset(ePresetType.dkSlateBlue); } }

        /// <summary>
        /// DkSlateGray.
        /// </summary>
        public static Color DkSlateGray { get { return CreateFromPreset(ePresetType.dkSlateGray); } }

        /// <summary>
        /// DkTurquoise.
        /// </summary>
        public static Color DkTurquoise { get { return CreateFromPreset(ePresetType.dkTurquoise); } }

        /// <summary>
        /// DkViolet.
        /// </summary>
        public static Color DkViolet { get { return CreateFromPreset(ePresetType.dkViolet); } }

        /// <summary>
        /// DodgerBlue.
        /// </summary>
        public static Color DodgerBlue { get { return CreateFromPreset(ePresetType.dodgerBlue); } }

        /// <summary>
        /// Firebrick.
        /// </summary>
        public static Color Firebrick { get { return CreateFromPreset(ePresetType.firebrick); } }

        /// <summary>
        /// FloralWhite.
        /// </summary>
        public static Color FloralWhite { get { return CreateFromPreset(ePresetType.floralWhite); } }

        /// <summary>
        /// ForestGreen.
        /// </summary>
        public static Color ForestGreen { get { return CreateFromPreset(ePresetType.forestGreen); } }

        /// <summary>
        /// Fuchsia.
        /// </summary>
        public static Color Fuchsia { get { return CreateFromPreset(ePresetType.fuchsia); } }

        /// <summary>
        /// Gainsboro.
        /// </summary>
        public static Color Gainsboro { get { return CreateFromPreset(ePresetType.gainsboro); } }

        /// <summary>
        /// GhostWhite.
        /// </summary>
        public static Color GhostWhite { get { return CreateFromPreset(ePresetType.ghostWhite); } }

        /// <summary>
        /// Gold.
        /// </summary>
        public static Color Gold { get { return CreateFromPreset(ePresetType.gold); } }

        /// <summary>
        /// Goldenrod.
        /// </summary>
        public static Color Goldenrod { get { return CreateFromPreset(ePresetType.goldenrod); } }

        /// <summary>
        /// Gray.
        /// </summary>
        public static Color Gray { get { return CreateFromPreset(ePresetType.gray); } }

        /// <summary>
        /// Green.
        /// </summary>
        public static Color Green { get { return CreateFromPreset(ePresetType.green); } }

        /// <summary>
        /// GreenYellow.
        /// </summary>
        public static Color GreenYellow { get { return CreateFromPreset(ePresetType.greenYellow); } }

        /// <summary>
        /// Honeydew.
        /// </summary>
        public static Color Honeydew { get { return CreateFromPreset(ePresetType.honeydew); } }

        /// <summary>
        /// HotPink.
        /// </summary>
        public static Color HotPink { get { return CreateFromPreset(ePresetType.hotPink); } }

        /// <summary>
        /// IndianRed.
        /// </summary>
        public static Color IindianRed { get { return CreateFromPreset(ePresetType.indianRed); } }

        /// <summary>
        /// Indigo.
        /// </summary>
        public static Color Indigo { get { return CreateFromPreset(ePresetType.indigo); } }

        /// <summary>
        /// Ivory.
        /// </summary>
        public static Color Ivory { get { return CreateFromPreset(ePresetType.ivory); } }

        /// <summary>
        /// Khaki.
        /// </summary>
        public static Color Khaki { get { return CreateFromPreset(ePresetType.khaki); } }

        /// <summary>
        /// Lavender.
        /// </summary>
        public static Color Lavender { get { return CreateFromPreset(ePresetType.lavender); } }

        /// <summary>
        /// LavenderBlush.
        /// </summary>
        public static Color LavenderBlush { get { return CreateFromPreset(ePresetType.lavenderBlush); } }

        /// <summary>
        /// LawnGreen.
        /// </summary>
        public static Color LawnGreen { get { return CreateFromPreset(ePresetType.lawnGreen); } }

        /// <summary>
        /// LemonChiffon.
        /// </summary>
        public static Color LemonChiffon { get { return CreateFromPreset(ePresetType.lemonChiffon); } }

        /// <summary>
        /// Lime.
        /// </summary>
        public static Color Lime { get { return CreateFromPreset(ePresetType.lime); } }

        /// <summary>
        /// LimeGreen.
        /// </summary>
        public static Color LimeGreen { get { return CreateFromPreset(ePresetType.limeGreen); } }

        /// <summary>
        /// Linen.
        /// </summary>
        public static Color Linen { get { return CreateFromPreset(ePresetType.linen); } }

        /// <summary>
        /// LtBlue.
        /// </summary>
        public static Color LtBlue { get { return CreateFromPreset(ePresetType.ltBlue); } }

        /// <summary>
        /// LtCoral.
        /// </summary>
        public static Color LtCoral { get { return CreateFromPreset(ePresetType.ltCoral); } }

        /// <summary>
        /// LtCyan.
        /// </summary>
        public static Color LtCyan { get { return CreateFromPreset(ePresetType.ltCyan); } }

        /// <summary>
        /// LtGoldenrodYellow.
        /// </summary>
        public static Color LtGoldenrodYellow { get { return CreateFromPreset(ePresetType.ltGoldenrodYellow); } }

        /// <summary>
        /// LtGray.
        /// </summary>
        public static Color LtGray { get { return CreateFromPreset(ePresetType.ltGray); } }

        /// <summary>
        /// LtGreen.
        /// </summary>
        public static Color LtGreen { get { return CreateFromPreset(ePresetType.ltGreen); } }

        /// <summary>
        /// LtPink.
        /// </summary>
        public static Color LtPink { get { return CreateFromPreset(ePresetType.ltPink); } }

        /// <summary>
        /// LtSalmon.
        /// </summary>
        public static Color LtSalmon { get { return CreateFromPreset(ePresetType.ltSalmon); } }

        /// <summary>
        /// LtSeaGreen.
        /// </summary>
        public static Color LtSeaGreen { get { return CreateFromPreset(ePresetType.ltSeaGreen); } }

        /// <summary>
        /// LtSkyBlue.
        /// </summary>
        public static Color LtSkyBlue { get { return CreateFromPreset(ePresetType.ltSkyBlue); } }

        /// <summary>
        /// LtSlateGray.
        /// </summary>
        public static Color LtSlateGray { get { return CreateFromPreset(ePresetType.ltSlateGray); } }

        /// <summary>
        /// LtSteelBlue.
        /// </summary>
        public static Color LtSteelBlue { get { return CreateFromPreset(ePresetType.ltSteelBlue); } }

        /// <summary>
        /// LtYellow.
        /// </summary>
        public static Color LtYellow { get { return CreateFromPreset(ePresetType.ltYellow); } }

        /// <summary>
        /// Magenta.
        /// </summary>
        public static Color Magenta { get { return CreateFromPreset(ePresetType.magenta); } }

        /// <summary>
        /// Maroon.
        /// </summary>
        public static Color Maroon { get { return CreateFromPreset(ePresetType.maroon); } }

        /// <summary>
        /// MedAquamarine.
        /// </summary>
        public static Color MedAquamarine { get { return CreateFromPreset(ePresetType.medAquamarine); } }

        /// <summary>
        /// MedBlue.
        /// </summary>
        public static Color MedBlue { get { return CreateFromPreset(ePresetType.medBlue); } }

        /// <summary>
        /// MedOrchid.
        /// </summary>
        public static Color MedOrchid { get { return CreateFromPreset(ePresetType.medOrchid); } }

        /// <summary>
        /// MedPurple.
        /// </summary>
        public static Color MedPurple { get { return CreateFromPreset(ePresetType.medPurple); } }

        /// <summary>
        /// MedSeaGreen.
        /// </summary>
        public static Color MedSeaGreen { get { return CreateFromPreset(ePresetType.medSeaGreen); } }

        /// <summary>
        /// MedSlateBlue.
        /// </summary>
        public static Color MedSlateBlue { get { return CreateFromPreset(ePresetType.medSlateBlue); } }

        /// <summary>
        /// MedSpringGreen.
        /// </summary>
        public static Color MedSpringGreen { get { return CreateFromPreset(ePresetType.medSpringGreen); } }

        /// <summary>
        /// MedTurquoise.
        /// </summary>
        public static Color MedTurquoise { get { return CreateFromPreset(ePresetType.medTurquoise); } }

        /// <summary>
        /// MedVioletRed.
        /// </summary>
        public static Color MedVioletRed { get { return CreateFromPreset(ePresetType.medVioletRed); } }

        /// <summary>
        /// MidnightBlue.
        /// </summary>
        public static Color MidnightBlue { get { return CreateFromPreset(ePresetType.midnightBlue); } }

        /// <summary>
        /// MintCream.
        /// </summary>
        public static Color MintCream { get { return CreateFromPreset(ePresetType.mintCream); } }

        /// <summary>
        /// MistyRose.
        /// </summary>
        public static Color MistyRose { get { return CreateFromPreset(ePresetType.mistyRose); } }

        /// <summary>
        /// Moccasin.
        /// </summary>
        public static Color Moccasin { get { return CreateFromPreset(ePresetType.moccasin); } }

        /// <summary>
        /// NavajoWhite.
        /// </summary>
        public static Color NavajoWhite { get { return CreateFromPreset(ePresetType.navajoWhite); } }

        /// <summary>
        /// Navy.
        /// </summary>
        public static Color Navy { get { return CreateFromPreset(ePresetType.navy); } }

        /// <summary>
        /// OldLace.
        /// </summary>
        public static Color OldLace { get { return CreateFromPreset(ePresetType.oldLace); } }

        /// <summary>
        /// Olive.
        /// </summary>
        public static Color Olive { get { return CreateFromPreset(ePresetType.olive); } }

        /// <summary>
        /// OliveDrab.
        /// </summary>
        public static Color OliveDrab { get { return CreateFromPreset(ePresetType.oliveDrab); } }

        /// <summary>
        /// Orange.
        /// </summary>
        public static Color Orange { get { return CreateFromPreset(ePresetType.orange); } }

        /// <summary>
        /// OrangeRed.
        /// </summary>
        public static Color OrangeRed { get { return CreateFromPreset(ePresetType.orangeRed); } }

        /// <summary>
        /// Orchid.
        /// </summary>
        public static Color Orchid { get { return CreateFromPreset(ePresetType.orchid); } }

        /// <summary>
        /// PaleGoldenrod.
        /// </summary>
        public static Color PaleGoldenrod { get { return CreateFromPreset(ePresetType.paleGoldenrod); } }

        /// <summary>
        /// PaleGreen.
        /// </summary>
        public static Color PaleGreen { get { return CreateFromPreset(ePresetType.paleGreen); } }

        /// <summary>
        /// PaleTurquoise.
        /// </summary>
        public static Color PaleTurquoise { get { return CreateFromPreset(ePresetType.paleTurquoise); } }

        /// <summary>
        /// PaleVioletRed.
        /// </summary>
        public static Color PaleVioletRed { get { return CreateFromPreset(ePresetType.paleVioletRed); } }

        /// <summary>
        /// PapayaWhip.
        /// </summary>
        public static Color PapayaWhip { get { return CreateFromPreset(ePresetType.papayaWhip); } }

        /// <summary>
        /// PeachPuff.
        /// </summary>
        public static Color PeachPuff { get { return CreateFromPreset(ePresetType.peachPuff); } }

        /// <summary>
        /// Peru.
        /// </summary>
        public static Color Peru { get { return CreateFromPreset(ePresetType.peru); } }

        /// <summary>
        /// Pink.
        /// </summary>
        public static Color Pink { get { return CreateFromPreset(ePresetType.pink); } }

        /// <summary>
        /// Plum.
        /// </summary>
        public static Color Plum { get { return CreateFromPreset(ePresetType.plum); } }

        /// <summary>
        /// PowderBlue.
        /// </summary>
        public static Color PowderBlue { get { return CreateFromPreset(ePresetType.powderBlue); } }

        /// <summary>
        /// Purple.
        /// </summary>
        public static Color Purple { get { return CreateFromPreset(ePresetType.purple); } }

        /// <summary>
        /// Red.
        /// </summary>
        public static Color Red { get { return CreateFromPreset(ePresetType.red); } }

        /// <summary>
        /// RosyBrown.
        /// </summary>
        public static Color RosyBrown { get { return CreateFromPreset(ePresetType.rosyBrown); } }

        /// <summary>
        /// RoyalBlue.
        /// </summary>
        public static Color RoyalBlue { get { return CreateFromPreset(ePresetType.royalBlue); } }

        /// <summary>
        /// SaddleBrown.
        /// </summary>
        public static Color SaddleBrown { get { return CreateFromPreset(ePresetType.saddleBrown); } }

        /// <summary>
        /// Salmon.
        /// </summary>
        public static Color Salmon { get { return CreateFromPreset(ePresetType.salmon); } }

        /// <summary>
        /// SandyBrown.
        /// </summary>
        public static Color SandyBrown { get { return CreateFromPreset(ePresetType.sandyBrown); } }

        /// <summary>
        /// SeaGreen.
        /// </summary>
        public static Color SeaGreen { get { return CreateFromPreset(ePresetType.seaGreen); } }

        /// <summary>
        /// SeaShell.
        /// </summary>
        public static Color SeaShell { get { return CreateFromPreset(ePresetType.seaShell); } }

        /// <summary>
        /// Sienna.
        /// </summary>
        public static Color Sienna { get { return CreateFromPreset(ePresetType.sienna); } }

        /// <summary>
        /// Silver.
        /// </summary>
        public static Color Silver { get { return CreateFromPreset(ePresetType.silver); } }

        /// <summary>
        /// SkyBlue.
        /// </summary>
        public static Color SkyBlue { get { return CreateFromPreset(ePresetType.skyBlue); } }

        /// <summary>
        /// SlateBlue.
        /// </summary>
        public static Color SlateBlue { get { return CreateFromPreset(ePresetType.slateBlue); } }

        /// <summary>
        /// SlateGray.
        /// </summary>
        public static Color SlateGray { get { return CreateFromPreset(ePresetType.slateGray); } }

        /// <summary>
        /// Snow.
        /// </summary>
        public static Color Snow { get { return CreateFromPreset(ePresetType.snow); } }

        /// <summary>
        /// SpringGreen.
        /// </summary>
        public static Color SpringGreen { get { return CreateFromPreset(ePresetType.springGreen); } }

        /// <summary>
        /// SteelBlue.
        /// </summary>
        public static Color SteelBlue { get { return CreateFromPreset(ePresetType.steelBlue); } }

        /// <summary>
        /// Tan.
        /// </summary>
        public static Color Tan { get { return CreateFromPreset(ePresetType.tan); } }

        /// <summary>
        /// Teal.
        /// </summary>
        public static Color Teal { get { return CreateFromPreset(ePresetType.teal); } }

        /// <summary>
        /// Thistle.
        /// </summary>
        public static Color Thistle { get { return CreateFromPreset(ePresetType.thistle); } }

        /// <summary>
        /// Tomato.
        /// </summary>
        public static Color Tomato { get { return CreateFromPreset(ePresetType.tomato); } }

        /// <summary>
        /// Turquoise.
        /// </summary>
        public static Color Turquoise { get { return CreateFromPreset(ePresetType.turquoise); } }

        /// <summary>
        /// Violet.
        /// </summary>
        public static Color Violet { get { return CreateFromPreset(ePresetType.violet); } }

        /// <summary>
        /// Wheat.
        /// </summary>
        public static Color Wheat { get { return CreateFromPreset(ePresetType.wheat); } }

        /// <summary>
        /// White.
        /// </summary>
        public static Color White { get { return CreateFromPreset(ePresetType.white); } }

        /// <summary>
        /// WhiteSmoke.
        /// </summary>
        public static Color WhiteSmoke { get { return CreateFromPreset(ePresetType.whiteSmoke); } }

        /// <summary>
        /// Yellow.
        /// </summary>
        public static Color Yellow { get { return CreateFromPreset(ePresetType.yellow); } }

        /// <summary>
        /// YellowGreen.
        /// </summary>
        public static Color YellowGreen { get { return CreateFromPreset(ePresetType.yellowGreen); } }

        
        #endregion

        /// <summary>
        /// Compares by value in stages: reject null, accept the same reference, reject other
        /// runtime types, then compare kind, effect presence, effect, and the kind's own values.
        /// For example, Color.Red == Color.Red builds two objects that are not the same reference.
        /// Both are Color, both have the prstClr kind and null effects, so the switch compares
        /// PresetValue red with red and returns true.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (object.ReferenceEquals(this, obj)) return true;
            // Because Color is sealed, this type test amounts to requiring a Color, which also
            // means the as cast below does not yield null.
            if (this.GetType() != obj.GetType()) return false;

            var right = obj as Color;

            // Different kinds are never equal; an RGB 255, 0, 0 color and the preset red compare
            // unequal here.
            if (this.Type != right.Type) return false;

            // These two checks make effect presence part of equality. Color.Accent1 has a null
            // effect, while CreateFromScheme(eSchemeType.accent1) called from outside the class
            // attaches an empty one, so the two compare unequal.
            if (this.ColorEffect == null && right.ColorEffect != null)
                return false;

            if (this.ColorEffect != null && right.ColorEffect == null)
                return false;

            // The first clause skips the case where both effects are null. When both are set, this
            // uses whatever != operator ColorEffect defines, or reference comparison if it defines
            // none, so two separately built effects match only as far as that operator says.
            if (this.ColorEffect != null && this.ColorEffect != right.ColorEffect)
                return false;
            
            // Each branch compares through the public getters. Both sides already share the same
            // Type, so the nullable value-type getters used here hold values on both sides.
            switch (this.Type)
            {
                case eColorType.srgbClr:
                    return this.R == right.R && this.G == right.G && this.B == right.B;

                case eColorType.schemeClr:
                    return this.SchemeValue == right.SchemeValue;

                case eColorType.sysClr:
                    return this.SystemValue == right.SystemValue;

                case eColorType.prstClr:
                    return this.PresetValue == right.PresetValue;

                case eColorType.scrgbClr:
                    // Channels are compared exactly as stored after clamping, with no tolerance
                    // for small float differences.
                    return this.ScR == right.ScR && this.ScG == right.ScG && this.ScB == right.ScB;

                // H is compared with the == operator that Degree defines, or by reference if it
                // defines none; S and L are compared as exact floats.
                case eColorType.hslClr:
                    return this.H == right.H && this.S == right.S && this.L == right.L;

                // Any eColorType value outside the six handled kinds makes the color unequal to
                // every other instance; the same reference was already accepted by the
                // ReferenceEquals test above.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Two nulls, or the same object, are equal through ReferenceEquals. A null left with a
        /// non-null right is unequal, and otherwise Equals returns false for a null right.
        /// </summary>
        public static bool operator ==(Color left, Color right)
        {
            if (object.ReferenceEquals(left, right)) return true;
            // The object cast makes this a reference test; writing left == null would call this
            // operator again and recurse without end.
            if ((object)left == null) return false;

            return left.Equals(right);
        }

        /// <summary>
        /// Defined as the negation of ==, so the two operators agree in every case, including
        /// nulls.
        /// </summary>
        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Immutable holder for the three RGB bytes. Being private and nested, it is created only
        /// by Color's factories and read only through the R, G and B getters.
        /// </summary>
        private sealed class RgbColor
        {
            private readonly byte r;
            private readonly byte g;
            private readonly byte b;

            public byte R { get { return r; } }
            public byte G { get { return g; } }
            public byte B { get { return b; } }

            /// <summary>
            /// Stores the bytes as given; the byte type alone limits each channel to 0 through 255,
            /// so no range check is made.
            /// </summary>
            private RgbColor(byte r, byte g, byte b)
            {
                this.r = r;
                this.g = g;
                this.b = b;
            }

            /// <summary>
            /// Wraps the private constructor so that Color creates payloads only through this
            /// factory.
            /// </summary>
            public static RgbColor Create(byte r, byte g, byte b)
            {
                return new RgbColor(r, g, b);
            }
        }

        /// <summary>
        /// Immutable wrapper around one eSchemeType. It lets ColorInfo hold the scheme value as an
        /// object of its own class, which the as casts in the getters rely on.
        /// </summary>
        private sealed class SchemeColor
        {
            private readonly eSchemeType val;
            public eSchemeType Value { get { return val; } }

            private SchemeColor(eSchemeType val) { this.val = val; }

            public static SchemeColor Create(eSchemeType val)
            {
                return new SchemeColor(val);
            }
        }

        /// <summary>
        /// Same pattern for an eSystemType value, stored without any check.
        /// </summary>
        private sealed class SystemColor
        {
            private readonly eSystemType val;
            public eSystemType Value { get { return val; } }

            private SystemColor(eSystemType val) { this.val = val; }

            public static SystemColor Create(eSystemType val)
            {
                return new SystemColor(val);
            }
        }

        /// <summary>
        /// Same pattern for an ePresetType value, stored without any check.
        /// </summary>
        private sealed class PresetColor
        {
            private readonly ePresetType val;
            public ePresetType Value { get { return val; } }

            private PresetColor(ePresetType val) { this.val = val; }

            public static PresetColor Create(ePresetType val)
            {
                return new PresetColor(val);
            }
        }

        /// <summary>
        /// Immutable scRGB payload whose constructor clamps each channel.
        /// </summary>
        private class ScRgbColor
        {
            private readonly float r;
            private readonly float g;
            private readonly float b;

            public float R { get { return r; } }
            public float G { get { return g; } }
            public float B { get { return b; } }

            /// <summary>
            /// Each channel is passed through MathUtil.Clamp with bounds 0 and 1 before it is
            /// stored. ScR, ScG and ScB therefore return the clamped values, not the raw arguments,
            /// and Equals compares those clamped values.
            /// </summary>
            private ScRgbColor(float r, float g, float b)
            {
                this.r = MathUtil.Clamp(r, 0, 1);
                this.g = MathUtil.Clamp(g, 0, 1);
                this.b = MathUtil.Clamp(b, 0, 1);
            }

            public static ScRgbColor Create(float r, float g, float b)
            {
                return new ScRgbColor(r, g, b);
            }
        }

        /// <summary>
        /// Immutable HSL payload: the hue object is stored as given and the two float components
        /// are clamped.
        /// </summary>
        private class HslColor
        {
            private readonly Degree h;
            private readonly float s;
            private readonly float l;

            public Degree H { get { return h; } }
            public float S { get { return s; } }
            public float L { get { return l; } }

            private HslColor(Degree h, float s, float l)
            {
                // A null hue is checked up front with Debug.AssertThrow. The hue gets no range
                // check here, so any non-null Degree passes through.
                Debug.AssertThrow(h != null);

                this.h = h;
                // Saturation and lightness go through MathUtil.Clamp with bounds 0 and 1, the same
                // bounds used for the scRGB channels.
                this.s = MathUtil.Clamp(s, 0, 1);
                this.l = MathUtil.Clamp(l, 0, 1);
            }

            /// <summary>
            /// Used by CreateFromHsl; the null check and the clamping happen in the constructor it
            /// calls.
            /// </summary>
            public static HslColor Create(Degree h, float s, float l)
            {
                return new HslColor(h, s, l);
            }
        }
    }
}
