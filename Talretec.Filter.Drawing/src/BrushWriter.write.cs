/*
 * Turns a brush model into DrawingML fill markup by streaming elements and attributes to the
 * shared XmlWriter. Write dispatches on the brush type to one private method per kind. Each of
 * these opens its fill element, adds only the attributes and children whose model values are set,
 * and closes the element, so every start has a matching end. Colors go to ColorWriter, image
 * effects to EffectWriter and rectangles to WriteOffsetRect, and the dpi argument is used only on
 * the image path.
 */
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Util;
using Talretec.Type;

namespace Talretec.Filter.Drawing
{
    public sealed partial class BrushWriter
    {
        /// <summary>
        /// A null brush, or a type value not matched by the switch, writes nothing. The as casts
        /// yield null when the object does not match its Type, and each helper that takes a brush
        /// then returns without output.
        /// </summary>
        public void Write(Brush brush, int dpi)
        {
            if (null == brush)
                return;

            switch (brush.Type)
            {
            case eBrushType.empty:          WriteEmptyBrush(); break;
            case eBrushType.gradient:       WriteGradientBrush(brush as GradientBrush); break;
            case eBrushType.group:         WriteGroupBrush(); break;
            case eBrushType.hatch:          WriteHatchBrush(brush as HatchBrush); break;
            case eBrushType.image:          WriteImageBrush(brush as ImageBrush, dpi); break;
            case eBrushType.solid:          WriteSolidBrush(brush as SolidBrush); break;
            }
        }

        /// <summary>
        /// Empty and group brushes carry no data, so each writes a single bare element.
        /// </summary>
        private void WriteEmptyBrush()
        {
            Writer.StartElement(DrawingMLPrefix, "noFill");
            Writer.EndElement();
        }

        /// <summary>
        /// For example, a linear brush with two stops and an angle yields gradFill containing gsLst
        /// with two gs children, then lin with ang; the child order follows the order of these
        /// blocks.
        /// </summary>
        private void WriteGradientBrush(GradientBrush brush)
        {
            if (null == brush)
                return;

            Writer.StartElement(DrawingMLPrefix, "gradFill");

            if (null != brush.TileStyle)
            {
                // Flip is written from the tile style, which here must not be stretch.
                Debug.AssertThrow(brush.TileStyle != eTileStyle.stretch, eErrorCode.InvalidCode);
                Writer.Attrib("flip", TypeConverter.ToString(brush.TileStyle.Value));
            }

            if (null != brush.RotationStyle)
                Writer.Attrib("rotWithShape", TypeConverter.ToString(brush.RotationStyle.Value));

            if (null != brush.Stops)
            {
                // A stop list, when present, must hold at least two entries.
                Debug.AssertThrow(2 <= brush.Stops.Count, eErrorCode.InvalidModelValue);
                Writer.StartElement(DrawingMLPrefix, "gsLst");

                foreach (var stop in brush.Stops.Collection)
                {
                    Writer.StartElement(DrawingMLPrefix, "gs");
                    // Stop positions are ratios converted by RatioToEmu before writing, and each
                    // stop's color is written inside its own gs element.
                    Writer.Attrib("pos", TypeConverter.ToString(UnitConverter.RatioToEmu(stop.Pos)));
                    ColorWriter.Write(Writer, DrawingMLPrefix, stop.Color);
                    Writer.EndElement();
                }

                Writer.EndElement();
            }

            if (null != brush.Style)
            {
                // Linear style writes lin with an angle from DegreeToEmu; any other style becomes
                // path, whose path attribute is the style value itself and which may carry a
                // fillToRect.
                if (eGradientStyle.linear == brush.Style)
                {
                    Writer.StartElement(DrawingMLPrefix, "lin");

                    if (null != brush.Angle)
                        Writer.Attrib("ang", TypeConverter.ToString(UnitConverter.DegreeToEmu(brush.Angle.Value)));

                    if (null != brush.Scaled)
                        Writer.Attrib("scaled", TypeConverter.ToString(brush.Scaled.Value));

                    Writer.EndElement();
                }
                else
                {
                    Writer.StartElement(DrawingMLPrefix, "path");
                    Writer.Attrib("path", TypeConverter.ToString(brush.Style.Value));

                    if (null != brush.FillRect)
                        WriteOffsetRect(brush.FillRect, "fillToRect");

                    Writer.EndElement();
                }
            }

            if (null != brush.TileRect)
                WriteOffsetRect(brush.TileRect, "tileRect");

            Writer.EndElement();
        }

        private void WriteOffsetRect(OffsetRect rect, string elementName)
        {
            // The element name must be non-empty, and a null rectangle writes nothing. Each side
            // becomes an attribute only when set, scaled by RatioToEmu, in the order b, l, r, t.
            Debug.AssertThrow((null != elementName) && ("" != elementName), eErrorCode.InvalidCode);

            if (null == rect)
                return;

            Writer.StartElement(DrawingMLPrefix, elementName);

            if (rect.Bottom != null)
                Writer.Attrib("b", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Bottom)));

            if (rect.Left != null)
                Writer.Attrib("l", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Left)));

            if (rect.Right != null)
                Writer.Attrib("r", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Right)));

            if (rect.Top != null)
                Writer.Attrib("t", TypeConverter.ToString(UnitConverter.RatioToEmu((float)rect.Top)));

            Writer.EndElement();
        }

        private void WriteGroupBrush()
        {
            Writer.StartElement(DrawingMLPrefix, "grpFill");
            Writer.EndElement();
        }

        /// <summary>
        /// Writes pattFill with the preset from Style and wraps each set color in fgClr or bgClr,
        /// so ColorWriter's output is never written directly under pattFill.
        /// </summary>
        private void WriteHatchBrush(HatchBrush brush)
        {
            if (null == brush)
                return;

            Writer.StartElement(DrawingMLPrefix, "pattFill");

            if (null != brush.Style)
                Writer.Attrib("prst", TypeConverter.ToString(brush.Style.Value));

            if(null!= brush.ForeColor)
            {
                Writer.StartElement(DrawingMLPrefix, "fgClr");
                ColorWriter.Write(Writer, DrawingMLPrefix, brush.ForeColor);
                Writer.EndElement();
            }

            if (null != brush.BackColor)
            {
                Writer.StartElement(DrawingMLPrefix, "bgClr");
                ColorWriter.Write(Writer, DrawingMLPrefix, brush.BackColor);
                Writer.EndElement();
            }

            Writer.EndElement();
        }

        private void WriteImageBrush(ImageBrush brush, int dpi)
        {
            if (null == brush)
                return;

            // An image brush needs the relation prefix, relationships and image save manager from
            // the six-argument Create; the short Create leaves them null.
            Debug.AssertThrow(null != RelationPrefix, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != Relationships, eErrorCode.ArgumentNull);
            Debug.AssertThrow(null != ImageSaveManager, eErrorCode.ArgumentNull);

            // The outer blipFill takes Prefix, while its children use DrawingMLPrefix.
            Writer.StartElement(Prefix, "blipFill");

            if (null != brush.Dpi)
                Writer.Attrib("dpi", TypeConverter.ToString(brush.Dpi.Value));

            if (null != brush.RotationStyle)
                Writer.Attrib("rotWithShape", TypeConverter.ToString(brush.RotationStyle.Value));

            if (null != brush.ImageSource)
            {
                Writer.StartElement(DrawingMLPrefix, "blip");

                if (null != brush.State)
                    Writer.Attrib("cstate", TypeConverter.ToString(brush.State.Value));

                // Both branches add the image source to Relationships the same way and write the
                // returned id; Embed only picks whether it lands in the embed or the link
                // attribute.
                if (brush.ImageSource.Embed)
                {
                    Writer.Attrib(
                        RelationPrefix,
                        "embed",
                        TypeConverter.ToRId(
                            Relationships.Add(
                                RelationshipType.Image,
                                brush.ImageSource,
                                ImageTargetCreator.Create(ImageSaveManager))));
                }
                else
                {
                    Writer.Attrib(
                        RelationPrefix,
                        "link",
                        TypeConverter.ToRId(
                            Relationships.Add(
                                RelationshipType.Image,
                                brush.ImageSource,
                                ImageTargetCreator.Create(ImageSaveManager))));
                }

                // Effects are written by an EffectWriter built on the same writer and relationship
                // state, so its output lands inside this blip element.
                var imageEffectWriter = EffectWriter.Create(Writer, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
                imageEffectWriter.WriteImageEffects(brush.ImageEffects, dpi);

                Writer.EndElement();
            }

            // srcRect follows blip and precedes the stretch or tile element.
            if (null != brush.SrcRect)
                WriteOffsetRect(brush.SrcRect, "srcRect");

            if (null != brush.Style)
            {
                // Stretch writes stretch with an optional fillRect; any other tile style writes
                // tile, with flip taken from the same Style value.
                if (eTileStyle.stretch == brush.Style)
                {
                    Writer.StartElement(DrawingMLPrefix, "stretch");
                    
                    if (null != brush.FillRect)
                        WriteOffsetRect(brush.FillRect, "fillRect");

                    Writer.EndElement();
                }
                else
                {
                    Writer.StartElement(DrawingMLPrefix, "tile");

                    if (null != brush.TileAlign)
                        Writer.Attrib("algn", TypeConverter.ToString(brush.TileAlign.Value));

                    if (null != brush.Style)
                        Writer.Attrib("flip", TypeConverter.ToString(brush.Style.Value));

                    if (null != brush.TileXScale)
                        Writer.Attrib("sx", TypeConverter.ToString(UnitConverter.RatioToEmu((float)brush.TileXScale)));

                    if (null != brush.TileYScale)
                        Writer.Attrib("sy", TypeConverter.ToString(UnitConverter.RatioToEmu((float)brush.TileYScale)));

                    // Tile offsets are logical values converted at the given dpi, while the scales
                    // go through RatioToEmu like the other ratios.
                    if (null != brush.TileXOffset)
                        Writer.Attrib("tx", TypeConverter.ToString(UnitConverter.LogicalToEmu((int)brush.TileXOffset, dpi)));

                    if (null != brush.TileYOffset)
                        Writer.Attrib("ty", TypeConverter.ToString(UnitConverter.LogicalToEmu((int)brush.TileYOffset, dpi)));

                    Writer.EndElement();
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// If the brush has no color, an empty solidFill is written.
        /// </summary>
        private void WriteSolidBrush(SolidBrush brush)
        {
            if (null == brush)
                return;

            Writer.StartElement(DrawingMLPrefix, "solidFill");

            if (null != brush.Color)
                ColorWriter.Write(Writer, DrawingMLPrefix, brush.Color);

            Writer.EndElement();
        }
    } // class BrushWriter
}
