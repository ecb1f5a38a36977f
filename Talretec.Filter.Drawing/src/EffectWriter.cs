/*
 * Serializes drawing effect models into DrawingML XML through a shared XmlWriter, converting model
 * values with UnitConverter before writing them as attributes. WriteEffects wraps shape effects in
 * one effectLst element and emits them in a fixed schema order. WriteImageEffects writes image
 * adjustments directly into whatever element the caller has open, in the collection's own order.
 * Both pick one private writer per entry key, and each private writer returns without output on a
 * null argument. Each writer adds every attribute before any child element, so the attributes land
 * on the effect's own start tag.
 */
using System;
using System.Linq;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    public sealed class EffectWriter
    {
        /// <summary>
        /// Target for every element and attribute; ColorWriter and BrushWriter get the same
        /// instance, so their output nests inside the element opened here.
        /// </summary>
        private readonly XmlWriter writer;
        /// <summary>
        /// Namespace prefix for every element this class starts, including effectLst; it is also
        /// handed to ColorWriter and BrushWriter.
        /// </summary>
        private readonly string drawingMLPrefix;
        /// <summary>
        /// The effect writers do not use this or the two fields after it themselves;
        /// WriteFillOverlay passes all three through to BrushWriter.
        /// </summary>
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;

        #region 속성

        private XmlWriter Writer
        {
            get { return this.writer; }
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
        
        #endregion
        
        /// <summary>
        /// Private, so Create is the only way to build one; each dependency is checked against null
        /// before it is stored, and because the fields are readonly none can be swapped later.
        /// </summary>
        private EffectWriter(XmlWriter writer, string drawingMLPrefix,
            string relationPrefix, Relationships relationships,
            ImageSaveManager imageSaveManager)
        {
            Debug.AssertThrow(writer != null);
            Debug.AssertThrow(drawingMLPrefix != null);
            Debug.AssertThrow(relationPrefix != null);
            Debug.AssertThrow(relationships != null);
            Debug.AssertThrow(imageSaveManager != null);

            this.writer = writer;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
        }

        /// <summary>
        /// Returns a new instance on every call; GroupShapePropertyWriter, for one, builds a fresh
        /// writer for each grpSpPr instead of keeping one.
        /// </summary>
        public static EffectWriter Create(XmlWriter writer,
            string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager)
        {
            return new EffectWriter(writer, drawingMLPrefix,
                relationPrefix, relationships, imageSaveManager);
        }
        
        /// <summary>
        /// The schema order of the effectLst children that WriteEffects writes.
        /// </summary>
        private static readonly eEffectType[] EffectListOrder = { eEffectType.fillOverlay, eEffectType.glow,
            eEffectType.innerShdw, eEffectType.outerShdw, eEffectType.reflection, eEffectType.softEdge };

        /// <summary>
        /// Elements are written in the schema order, not the collection's. Keys outside the six
        /// shape-effect types are skipped. A value that does not match its key's class becomes
        /// null through "as", and its writer then emits nothing.
        /// </summary>
        public void WriteEffects(Effects effects, int dpi)
        {
            // A null Effects writes nothing at all, whereas a non-null one with an empty
            // collection still writes an empty effectLst element.
            if (effects == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "effectLst");

            // Array.IndexOf gives each key its position in EffectListOrder, and OrderBy sorts on
            // it. For example, keys softEdge, glow and outerShdw get 5, 1 and 3 and are written as
            // glow, outerShdw, softEdge. A key missing from the array gets -1 and sorts ahead of
            // all others, but the switch below ignores it. OrderBy is stable, so entries with the
            // same key keep their collection order.
            foreach (MapPair<eEffectType, Effect> item in effects.Collection.OrderBy(x => Array.IndexOf(EffectListOrder, x.Key)))
            {
                switch (item.Key)
                {
                    case eEffectType.fillOverlay:
                        WriteFillOverlay(
                            item.Value as FillOverlay, dpi);
                        break;
                    case eEffectType.glow:
                        WriteGlow(
                            item.Value as Glow, dpi);
                        break;
                    case eEffectType.innerShdw:
                        WriteInnerShadow(
                            item.Value as InnerShadow, dpi);
                        break;
                    case eEffectType.outerShdw:
                        WriteOuterShadow(
                            item.Value as OuterShadow, dpi);
                        break;
                    case eEffectType.reflection:
                        WriteReflection(
                            item.Value as Reflection, dpi);
                        break;
                    case eEffectType.softEdge:
                        WriteSoftEdge(
                            item.Value as SoftEdge, dpi);
                        break;
                }
            }
            
            // Closes effectLst however many children were written, including none.
            this.Writer.EndElement();
        }

        /// <summary>
        /// Unlike WriteEffects, this opens no wrapper element, and entries are written in the
        /// collection's enumeration order. Keys outside these seven cases, such as glow or
        /// softEdge, are skipped. A value that is null or of the wrong class after the as cast
        /// produces nothing.
        /// </summary>
        public void WriteImageEffects(ImageEffects imageEffects, int dpi)
        {
            if (imageEffects == null) {
                return;
            }
            
            foreach (MapPair<eEffectType, Effect> item in imageEffects.Collection)
            {
                switch (item.Key)
                {
                    case eEffectType.alphaModFix:
                        WriteAlphaModFix(
                            item.Value as AlphaModFix);
                        break;
                    case eEffectType.biLevel:
                        WriteBiLevel(
                            item.Value as BiLevel);
                        break;
                    case eEffectType.clrChange:
                        WriteColorChange(
                            item.Value as ColorChange);
                        break;
                    case eEffectType.duotone:
                        WriteDuotone(
                            item.Value as Duotone);
                        break;
                    // fillOverlay is the one type handled both here and in WriteEffects, and both
                    // go through the same WriteFillOverlay.
                    case eEffectType.fillOverlay:
                        WriteFillOverlay(
                            item.Value as FillOverlay, dpi);
                        break;
                    case eEffectType.grayscl:
                        WriteGrayscale(
                            item.Value as Grayscale);
                        break;
                    case eEffectType.lum:
                        WriteLuminance(
                            item.Value as Luminance);
                        break;
                }
            }
        }

        /// <summary>
        /// The amt attribute appears only when Amount is set; the value is cast to float before
        /// RatioToEmu converts it.
        /// </summary>
        private void WriteAlphaModFix(AlphaModFix effect)
        {
            if (effect == null) {
                return;
            }

            this.Writer.StartElement(this.DrawingMLPrefix, "alphaModFix");
            if (effect.Amount != null) {
                this.Writer.Attrib("amt",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.Amount.Value)));
            }
            this.Writer.EndElement();
        }

        private void WriteBiLevel(BiLevel effect)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "biLevel");
            // Threshold is written unconditionally and without a float cast, unlike the optional
            // ratio attributes in the other writers.
            this.Writer.Attrib("thresh",
                TypeConverter.ToString(UnitConverter.RatioToEmu(effect.Threshold)));
            this.Writer.EndElement();
        }

        private void WriteColorChange(ColorChange effect)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "clrChange");

            // useA has to be added before clrFrom is started so that it belongs to clrChange and
            // not to a child element.
            if (effect.UseAlpha != null) {
                this.Writer.Attrib("useA",
                    TypeConverter.ToString(effect.UseAlpha.Value));
            }

            // clrFrom and clrTo each wrap one color written by ColorWriter, from FromColor and
            // then ToColor, so the from color always comes first.
            this.Writer.StartElement(this.DrawingMLPrefix, "clrFrom");
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.FromColor);
            this.Writer.EndElement();

            this.Writer.StartElement(this.DrawingMLPrefix, "clrTo");
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.ToColor);
            this.Writer.EndElement();
            
            this.Writer.EndElement();
        }

        private void WriteDuotone(Duotone effect)
        {
            if (effect == null) {
                return;
            }

            // The two colors are written as bare children with no wrapper elements, DarkColor
            // first and BrightColor second, so their order is the only thing that tells them
            // apart.
            this.Writer.StartElement(this.DrawingMLPrefix, "duotone");
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.DarkColor);
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.BrightColor);
            this.Writer.EndElement();
        }

        private void WriteFillOverlay(FillOverlay effect, int dpi)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "fillOverlay");
            // The blend attribute is always written and comes before the brush, so it stays on the
            // fillOverlay start tag.
            this.Writer.Attrib("blend",
                TypeConverter.ToString(effect.BlendType));

            // A new BrushWriter is built on every call; it shares this writer's XmlWriter, prefix,
            // relation prefix, Relationships and ImageSaveManager, with DrawingMLPrefix passed for
            // both of its first two prefix arguments.
            BrushWriter brushWriter = BrushWriter.Create(this.Writer,
                this.DrawingMLPrefix, this.DrawingMLPrefix,
                this.RelationPrefix, this.Relationships, this.ImageSaveManager);
            // Must run before EndElement so the brush output becomes the content of fillOverlay.
            brushWriter.Write(effect.Brush, dpi);

            this.Writer.EndElement();
        }

        private void WriteGrayscale(Grayscale effect)
        {
            if (effect == null) {
                return;
            }
            
            // grayscl has neither attributes nor children, so only its start and end are written.
            this.Writer.StartElement(this.DrawingMLPrefix, "grayscl");
            this.Writer.EndElement();
        }

        private void WriteLuminance(Luminance effect)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "lum");
            
            // Brightness and Contrast are checked independently, so either, both or neither
            // attribute can appear; each is cast to float for RatioToEmu.
            if (effect.Brightness != null) {
                this.Writer.Attrib("bright",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.Brightness.Value)));
            }
            if (effect.Contrast != null) {
                this.Writer.Attrib("contrast",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.Contrast.Value)));
            }

            this.Writer.EndElement();
        }

        private void WriteGlow(Glow effect, int dpi)
        {
            if (effect == null) {
                return;
            }

            this.Writer.StartElement(this.DrawingMLPrefix, "glow");

            // rad is a length, converted from logical units with the dpi the caller passed down,
            // and it is written only when Radius is set.
            if (effect.Radius != null) {
                this.Writer.Attrib("rad",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.Radius.Value, dpi)));
            }

            // The color child is written whether or not rad was, and comes after it so rad stays
            // on glow's start tag.
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.Color);
            this.Writer.EndElement();
        }

        private void WriteInnerShadow(InnerShadow effect, int dpi)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "innerShdw");
            
            // The lengths blurRad and dist go through LogicalToEmu with dpi, while the angle dir
            // goes through DegreeToEmu, which takes no dpi.
            if (effect.BlurRadius != null) {
                this.Writer.Attrib("blurRad",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.BlurRadius.Value, dpi)));
            }
            if (effect.Direction != null) {
                this.Writer.Attrib("dir",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.Direction.Value)));
            }
            if (effect.Distance != null) {
                this.Writer.Attrib("dist",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.Distance.Value, dpi)));
            }
            
            // The color comes after all optional attributes and is written even when none of them
            // were.
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.Color);

            this.Writer.EndElement();
        }

        private void WriteOuterShadow(OuterShadow effect, int dpi)
        {
            if (effect == null) {
                return;
            }

            this.Writer.StartElement(this.DrawingMLPrefix, "outerShdw");
            
            // Follows the WriteInnerShadow pattern. It adds algn and rotWithShape, converted
            // directly by TypeConverter, the skews kx and ky as angles, and the scales sx and sy
            // as ratios cast to float.
            if (effect.Align != null) {
                this.Writer.Attrib("algn",
                    TypeConverter.ToString(effect.Align.Value));
            }
            if (effect.BlurRadius != null) {
                this.Writer.Attrib("blurRad",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.BlurRadius.Value, dpi)));
            }
            if (effect.Direction != null) {
                this.Writer.Attrib("dir",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.Direction.Value)));
            }
            if (effect.Distance != null) {
                this.Writer.Attrib("dist",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.Distance.Value, dpi)));
            }
            if (effect.XSkew != null) {
                this.Writer.Attrib("kx",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.XSkew.Value)));
            }
            if (effect.YSkew != null) {
                this.Writer.Attrib("ky",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.YSkew.Value)));
            }
            if (effect.RotationStyle != null) {
                this.Writer.Attrib("rotWithShape",
                    TypeConverter.ToString(effect.RotationStyle.Value));
            }
            if (effect.XScale != null) {
                this.Writer.Attrib("sx",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.XScale.Value)));
            }
            if (effect.YScale != null) {
                this.Writer.Attrib("sy",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.YScale.Value)));
            }
            
            ColorWriter.Write(this.Writer, this.DrawingMLPrefix, effect.Color);

            this.Writer.EndElement();
        }

        private void WriteReflection(Reflection effect, int dpi)
        {
            if (effect == null) {
                return;
            }
            
            // Only attributes are written and no color child. Ratios (endA, endPos, stA, stPos,
            // sx, sy) go through RatioToEmu, angles (dir, fadeDir, kx, ky) through DegreeToEmu,
            // and lengths (blurRad, dist) through LogicalToEmu with dpi.
            this.Writer.StartElement(this.DrawingMLPrefix, "reflection");
            
            if (effect.Align != null) {
                this.Writer.Attrib("algn",
                    TypeConverter.ToString(effect.Align.Value));
            }
            if (effect.BlurRadius != null) {
                this.Writer.Attrib("blurRad",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.BlurRadius.Value, dpi)));
            }
            if (effect.Direction != null) {
                this.Writer.Attrib("dir",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.Direction.Value)));
            }
            if (effect.Distance != null) {
                this.Writer.Attrib("dist",
                    TypeConverter.ToString(UnitConverter.LogicalToEmu(
                        effect.Distance.Value, dpi)));
            }
            if (effect.EndAlpha != null) {
                this.Writer.Attrib("endA",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.EndAlpha.Value)));
            }
            if (effect.EndPos != null) {
                this.Writer.Attrib("endPos",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.EndPos.Value)));
            }
            if (effect.FadeDirection != null) {
                this.Writer.Attrib("fadeDir",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.FadeDirection.Value)));
            }
            if (effect.XSkew != null) {
                this.Writer.Attrib("kx",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.XSkew.Value)));
            }
            if (effect.YSkew != null) {
                this.Writer.Attrib("ky",
                    TypeConverter.ToString(UnitConverter.DegreeToEmu(
                        effect.YSkew.Value)));
            }
            if (effect.RotationStyle != null) {
                this.Writer.Attrib("rotWithShape",
                    TypeConverter.ToString(effect.RotationStyle.Value));
            }
            if (effect.StartAlpha != null) {
                this.Writer.Attrib("stA",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.StartAlpha.Value)));
            }
            if (effect.StartPos != null) {
                this.Writer.Attrib("stPos",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.StartPos.Value)));
            }
            if (effect.XScale != null) {
                this.Writer.Attrib("sx",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.XScale.Value)));
            }
            if (effect.YScale != null) {
                this.Writer.Attrib("sy",
                    TypeConverter.ToString(UnitConverter.RatioToEmu(
                        (float)effect.YScale.Value)));
            }

            this.Writer.EndElement();
        }

        private void WriteSoftEdge(SoftEdge effect, int dpi)
        {
            if (effect == null) {
                return;
            }
            
            this.Writer.StartElement(this.DrawingMLPrefix, "softEdge");

            // Radius is written unconditionally as a length, so every softEdge element carries
            // rad.
            this.Writer.Attrib("rad",
                TypeConverter.ToString(UnitConverter.LogicalToEmu(
                    effect.Radius, dpi)));

            this.Writer.EndElement();
        }
    }
}
