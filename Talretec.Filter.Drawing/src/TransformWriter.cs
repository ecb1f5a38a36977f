/*
 * Converts a Transformation model into a DrawingML xfrm element, turning logical coordinates into
 * EMU values through LogicalToEmu with the given dpi and angles through DegreeToEmu. The short
 * Write overload forwards with no child offset or extents, so only callers that pass them get
 * chOff and chExt. Inside xfrm the attributes come first, then off and ext from the
 * transformation's rectangle, then chOff and chExt.
 */
using System;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    public static class TransformWriter
    {
        /// <summary>
        /// <para>Transformation을 XML로 쓴다.</para>
        /// <para>transformation : 변환할 transformation 객체</para>
        /// <para>dpi : 해상도(1 inch 에 얼마나 많은 픽셀이 들어가는지)</para>
        /// </summary>
        public static void Write(XmlWriter writer, string drawingMLPrefix,
            Transformation transformation, int dpi)
        {
            // Passing null for child offset and extents makes the full overload skip chOff and
            // chExt.
            Write(writer, drawingMLPrefix, transformation, null, null, dpi);
        }

        /// <summary>
        /// <para>Transformation을 XML로 쓴다.</para>
        /// <para>transformation : 변환할 transformation 객체</para>
        /// <para>childOffset : child object의 offset</para>
        /// <para>childExtents : child object의 width & height</para>
        /// <para>dpi : 해상도(1 inch 에 얼마나 많은 픽셀이 들어가는지)</para>
        /// </summary>
        public static void Write(XmlWriter writer, string drawingMLPrefix,
            Transformation transformation, Point chidOffset, Size childExtents,
            int dpi)
        {
            Debug.AssertThrow(writer != null);
            Debug.AssertThrow(drawingMLPrefix != null);

            // A null transformation writes nothing, not even an empty xfrm.
            if (transformation == null) {
                return;
            }

            writer.StartElement(drawingMLPrefix, "xfrm");

            // flip attributes
            if (transformation.HFlip) {
                // flipH and flipV are written only when true, so a false flip leaves the attribute
                // out instead of writing a false value.
                writer.Attrib("flipH", TypeConverter.ToString(
                    transformation.HFlip));
            }
            if (transformation.VFlip) {
                writer.Attrib("flipV", TypeConverter.ToString(
                    transformation.VFlip));
            }
            // rot appears only when Angle is set, and it goes through DegreeToEmu without dpi
            // because it is an angle.
            if (transformation.Angle != null) {
                writer.Attrib("rot", TypeConverter.ToString(
                    UnitConverter.DegreeToEmu(transformation.Angle.Value)));
            }
            
            // <a:off x="100" y="16888"/>
            // <a:ext cx="16456" cy="9800"/>
            if (transformation.Rect != null) {
                // Normalize is applied to the value Clone returns rather than to
                // transformation.Rect, and off and ext are computed from that normalized clone.
                Rect clonedRect = transformation.Rect.Clone();
                clonedRect.Normalize();

                // off takes X and Y and ext takes Width and Height, each through LogicalToEmu with
                // the same dpi.
                writer.StartElement(drawingMLPrefix, "off",
                   Attrib.Create("x", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(clonedRect.X, dpi))),
                   Attrib.Create("y", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(clonedRect.Y, dpi))));
                writer.EndElement();
                
                writer.StartElement(drawingMLPrefix, "ext",
                   Attrib.Create("cx", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(clonedRect.Width, dpi))),
                   Attrib.Create("cy", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(clonedRect.Height, dpi))));
                writer.EndElement();
            }

            // chOff and chExt do not depend on the rectangle or on each other, so either one can
            // appear when the other is null.
            if (chidOffset != null) {
                writer.StartElement(drawingMLPrefix, "chOff",
                   Attrib.Create("x", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(chidOffset.X, dpi))),
                   Attrib.Create("y", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(chidOffset.Y, dpi))));
                writer.EndElement();
            }
            
            if (childExtents != null) {
                writer.StartElement(drawingMLPrefix, "chExt",
                   Attrib.Create("cx", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(childExtents.CX, dpi))),
                   Attrib.Create("cy", TypeConverter.ToString(
                        UnitConverter.LogicalToEmu(childExtents.CY, dpi))));
                writer.EndElement();
            }
            
            writer.EndElement(); // xfrm
        }
    }
}
