/*
 * Writes a ShapeProperty as an spPr element: an optional bwMode attribute, then the transform,
 * geometry, brush, pen and effects, in that order. The geometry is written here, and the other
 * parts by their own writers using the same output writer and dpi. A geometry of type none becomes
 * a full custGeom built from guides, adjust handles, connection sites, a text rectangle and paths.
 * Any other type becomes a prstGeom that keeps only its avLst guides. Geometry values go out
 * through TypeConverter, so a Variable appears as its constant or its guide name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Talretec.Type;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    internal sealed class ShapePropertyWriter
    {
        private readonly XmlWriter writer;
        private readonly string prefix;
        private readonly string drawingMLPrefix;
        private readonly string relationPrefix;
        private readonly Relationships relationships;
        private readonly ImageSaveManager imageSaveManager;
        private readonly int dpi;

        private XmlWriter Writer
        {
            get { return writer; }
        }
        private string Prefix
        {
            get { return prefix; }
        }
        private string DrawingMLPrefix
        {
            get { return drawingMLPrefix; }
        }
        private string RelationPrefix
        {
            get { return relationPrefix; }
        }
        private Relationships Relationships
        {
            get { return relationships; }
        }
        private ImageSaveManager ImageSaveManager
        {
            get { return imageSaveManager; }
        }
        private int Dpi
        {
            get { return dpi; }
        }

        /// <summary>
        /// Every reference argument must be non-null. The relationships and image manager are
        /// passed on to the brush and effect writers.
        /// </summary>
        private ShapePropertyWriter(XmlWriter writer, string prefix, string drawingMLPrefix,
            string relationPrefix, Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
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

        /// <summary>
        /// Shape Property Writer 생성
        /// </summary>
        /// <param name="writer">사용할 XmlWriter</param>
        /// <param name="prefix">사용할 namespace</param>
        /// <param name="drawingMLPrefix">사용할 namespace</param>
        /// <param name="dpi">dpi</param>
        /// <returns></returns>
        public static ShapePropertyWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            return new ShapePropertyWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }

        /// <summary>
        /// ShapeProperty 출력
        /// </summary>
        /// <param name="sp">출력할 property</param>
        public void Write(ShapeProperty sp)
        {
            Debug.AssertThrow(sp != null);

            // bwMode is attached while spPr is the open element, before TransformWriter adds the
            // first child.
            Writer.StartElement(Prefix, "spPr");

            if (sp.BWMode != null)
                Writer.Attrib("bwMode", TypeConverter.ToString(sp.BWMode.Value));

            // The child order (transform, geometry, brush, pen, effects) comes from the order of
            // these calls; reordering the calls reorders the output.
            TransformWriter.Write(Writer, DrawingMLPrefix, sp.Transformation, Dpi);

            WriteGeometry(sp.Geometry);

            BrushWriter brushWriter = BrushWriter.Create(Writer, DrawingMLPrefix, DrawingMLPrefix, RelationPrefix,
                this.Relationships, this.ImageSaveManager);
            brushWriter.Write(sp.Brush, Dpi);

            PenWriter penWriter = PenWriter.Create(Writer, DrawingMLPrefix);
            penWriter.Write(sp.Pen, Dpi);

            // Effects get the same relationships and image manager as the brush, so any entries
            // either adds go into one shared Relationships list.
            EffectWriter effectWriter = EffectWriter.Create(Writer, DrawingMLPrefix, RelationPrefix, Relationships, ImageSaveManager);
            effectWriter.WriteEffects(sp.Effects, Dpi);

            Writer.EndElement();
        }

        private void WriteGeometry(Geometry geometry)
        {
            // A null geometry writes neither prstGeom nor custGeom.
            if (geometry == null)
                return;

            // A preset type gives prstGeom with prst set to the enum member name and keeps only
            // avLst guides. gdLst guides, adjust handles, connection sites, rect and paths are not
            // written for presets. eShapeType.none selects custGeom instead.
            if (geometry.Type != eShapeType.none)
            {
                Writer.StartElement(DrawingMLPrefix, "prstGeom", Attrib.Create("prst", TypeConverter.ToString(geometry.Type)));
                WriteAvList(geometry.Guides);
                Writer.EndElement();
            }
            else
            {
                // The custGeom children must stay in the schema order: avLst, gdLst, ahLst,
                // cxnLst, rect, pathLst.
                Writer.StartElement(DrawingMLPrefix, "custGeom");
                WriteAvList(geometry.Guides);
                WriteGdList(geometry.Guides);
                WriteAhList(geometry.Adjusts);
                WriteCxnList(geometry.ConnectionSites);
                WriteRect(geometry.ContentsPos);
                WritePathList(geometry.Paths);
                Writer.EndElement();
            }
        }

        /// <summary>
        /// Guides holds both avLst and gdLst entries in one list, told apart by Type. This method
        /// and WriteGdList each pick out only their own kind.
        /// </summary>
        private void WriteAvList(Talretec.Type.List<Guide> guides)
        {
            // A null list writes no avLst. A list with no avLst guides still writes an empty avLst
            // element.
            if (guides == null)
                return;

            Writer.StartElement(DrawingMLPrefix, "avLst");

            foreach (Guide guide in guides)
            {
                Debug.AssertThrow(guide != null);

                if (guide.Type == eGuideType.avLst)
                {
                    // name and fmla are copied as they stand, with no unit conversion.
                    Writer.StartElement(DrawingMLPrefix, "gd", Attrib.Create("name", guide.Name), Attrib.Create("fmla", guide.Formula));
                    Writer.EndElement();
                }
            }

            Writer.EndElement(); // avLst
        }

        private void WriteGdList(Talretec.Type.List<Guide> guides)
        {
            // Follows the same null and empty rules as WriteAvList, applied to guides of type
            // gdLst.
            if (guides == null)
                return;

            Writer.StartElement(DrawingMLPrefix, "gdLst");

            foreach (Guide guide in guides)
            {
                Debug.AssertThrow(guide != null);

                if (guide.Type == eGuideType.gdLst)
                {
                    Writer.StartElement(DrawingMLPrefix, "gd", Attrib.Create("name", guide.Name), Attrib.Create("fmla", guide.Formula));
                    Writer.EndElement();
                }
            }

            Writer.EndElement(); // gdLst
        }

        private void WriteAhList(Talretec.Type.List<Adjust> adjusts)
        {
            if (adjusts == null)
                return;
            // A null adjust list writes no ahLst; an empty one writes an empty ahLst.
            Writer.StartElement(DrawingMLPrefix, "ahLst");

            foreach (Adjust adjust in adjusts)
            {
                Debug.AssertThrow(adjust != null);
                // The casts below rely on Type matching the object's class: ahPolar must be a
                // PolarAdjust and ahXY an XYAdjust.
                switch (adjust.Type)
                {
                    case eAdjustType.ahPolar:
                        {
                            PolarAdjust polarAdjust = adjust as PolarAdjust;
                            Writer.StartElement(DrawingMLPrefix, "ahPolar");

                            // Each limit and guide reference is optional and written only when
                            // set. pos is required, since WritePosition asserts it is non-null.
                            if (polarAdjust.GdRefAng != null)
                                Writer.Attrib("gdRefAng", TypeConverter.ToString(polarAdjust.GdRefAng));
                            if (polarAdjust.GdRefR != null)
                                Writer.Attrib("gdRefR", TypeConverter.ToString(polarAdjust.GdRefR));
                            if (polarAdjust.MaxAng != null)
                                Writer.Attrib("maxAng", TypeConverter.ToString(polarAdjust.MaxAng));
                            if (polarAdjust.MaxR != null)
                                Writer.Attrib("maxR", TypeConverter.ToString(polarAdjust.MaxR));
                            if (polarAdjust.MinAng != null)
                                Writer.Attrib("minAng", TypeConverter.ToString(polarAdjust.MinAng));
                            if (polarAdjust.MinR != null)
                                Writer.Attrib("minR", TypeConverter.ToString(polarAdjust.MinR));

                            WritePosition(polarAdjust.Pos, "pos");
                            Writer.EndElement(); // ahPolar
                        }
                        break;
                    case eAdjustType.ahXY:
                        {
                            XYAdjust xyAdjust = adjust as XYAdjust;
                            Writer.StartElement(DrawingMLPrefix, "ahXY");

                            if (xyAdjust.GdRefX != null)
                                Writer.Attrib("gdRefX", TypeConverter.ToString(xyAdjust.GdRefX));
                            if (xyAdjust.GdRefY != null)
                                Writer.Attrib("gdRefY", TypeConverter.ToString(xyAdjust.GdRefY));
                            if (xyAdjust.MaxX != null)
                                Writer.Attrib("maxX", TypeConverter.ToString(xyAdjust.MaxX));
                            if (xyAdjust.MaxY != null)
                                Writer.Attrib("maxY", TypeConverter.ToString(xyAdjust.MaxY));
                            if (xyAdjust.MinX != null)
                                Writer.Attrib("minX", TypeConverter.ToString(xyAdjust.MinX));
                            if (xyAdjust.MinY != null)
                                Writer.Attrib("minY", TypeConverter.ToString(xyAdjust.MinY));

                            // pos follows the attributes as the only child of the handle element.
                            WritePosition(xyAdjust.Pos, "pos");
                            Writer.EndElement();
                        }
                        break;
                    // An adjust of any other type writes no element of its own and only reaches
                    // the assertion.
                    default:
                        Debug.Assert(false);
                        break;
                }
            }
            Writer.EndElement();
        }

        /// <summary>
        /// Writes an empty element whose x and y come from the position's Variables. A Variable
        /// holding a constant writes that constant's ToString, and one holding only a guide name
        /// writes the name. The same helper serves pos in handles and sites and pt in path
        /// segments.
        /// </summary>
        private void WritePosition(Position pos, string elementName)
        {
            Debug.AssertThrow(pos != null);
            Debug.AssertThrow(elementName != null);

            Writer.StartElement(DrawingMLPrefix, elementName,
                Attrib.Create("x", TypeConverter.ToString(pos.X)),
                Attrib.Create("y", TypeConverter.ToString(pos.Y)));
            Writer.EndElement();

        }

        private void WriteCxnList(Talretec.Type.List<ConnectionSite> connectionSites)
        {
            // A null list writes no cxnLst. Each site becomes a cxn with an optional ang attribute
            // and a required pos child.
            if (connectionSites == null)
                return;

            Writer.StartElement(DrawingMLPrefix, "cxnLst");

            foreach (ConnectionSite item in connectionSites)
            {
                Debug.AssertThrow(item != null);

                Writer.StartElement(DrawingMLPrefix, "cxn");
                if (item.Angle != null)
                    Writer.Attrib("ang", TypeConverter.ToString(item.Angle));
                WritePosition(item.Pos, "pos");
                Writer.EndElement(); // cxn
            }

            Writer.EndElement(); // cxnLst
        }

        private void WritePathList(Talretec.Type.List<Path> paths)
        {
            // Unlike the other lists, pathLst is always written; a null paths list still produces
            // an empty pathLst.
            Writer.StartElement(DrawingMLPrefix, "pathLst");
            if (paths == null)
            {
                Writer.EndElement(); // pathLst
                return;
            }

            foreach (Path path in paths)
            {
                Debug.AssertThrow(path != null);
                WritePath(path);
            }
            Writer.EndElement(); // pathLst
        }

        private void WritePath(Path path)
        {
            Debug.AssertThrow(path != null);

            Writer.StartElement(DrawingMLPrefix, "path");
            // Each path attribute is optional and written only when set. All of them are written
            // before the segment children.
            if (path.ExtrusionOk != null)
                Writer.Attrib("extrusionOk", TypeConverter.ToString(path.ExtrusionOk.Value));
            if (path.FillStyle != null)
                Writer.Attrib("fill", TypeConverter.ToString(path.FillStyle.Value));
            // h and w are the only geometry values converted with dpi, from logical units to EMU.
            // Segment coordinates and arc radii are written unconverted.
            if (path.Height != null)
                Writer.Attrib("h", TypeConverter.ToString(UnitConverter.LogicalToEmu(path.Height.Value, Dpi)));
            if (path.StrokeStyle != null)
                Writer.Attrib("stroke", TypeConverter.ToString(path.StrokeStyle.Value));
            if (path.Width != null)
                Writer.Attrib("w", TypeConverter.ToString(UnitConverter.LogicalToEmu(path.Width.Value, Dpi)));

            // Segments must be non-null. They are written in list order, which is also the order
            // in which the path is drawn.
            foreach (Segment segment in path.Segments)
            {
                // A segment type without a case here is skipped and writes nothing.
                switch (segment.Type)
                {
                    // arcTo takes hR from Height, wR from Width, plus the start and swing angles,
                    // and has no child elements.
                    case eSegmentType.arc:
                        Writer.StartElement(DrawingMLPrefix, "arcTo",
                            Attrib.Create("hR", TypeConverter.ToString(segment.Height)),
                            Attrib.Create("stAng", TypeConverter.ToString(segment.StartAngle)),
                            Attrib.Create("swAng", TypeConverter.ToString(segment.SwingAngle)),
                            Attrib.Create("wR", TypeConverter.ToString(segment.Width)));
                        Writer.EndElement();
                        break;
                    // cubicBezTo needs three points in this order: the two control points, then
                    // the end point.
                    case eSegmentType.bezier:
                        Writer.StartElement(DrawingMLPrefix, "cubicBezTo");
                        WritePosition(segment.Cp1, "pt");
                        WritePosition(segment.Cp2, "pt");
                        WritePosition(segment.Last, "pt");
                        Writer.EndElement();
                        break;
                    case eSegmentType.close:
                        Writer.StartElement(DrawingMLPrefix, "close");
                        Writer.EndElement();
                        break;
                    case eSegmentType.line:
                        Writer.StartElement(DrawingMLPrefix, "lnTo");
                        WritePosition(segment.Pos, "pt");
                        Writer.EndElement();
                        break;
                    case eSegmentType.start:
                        Writer.StartElement(DrawingMLPrefix, "moveTo");
                        WritePosition(segment.Pos, "pt");
                        Writer.EndElement();
                        break;
                }
            }

            Writer.EndElement();
        }

        /// <summary>
        /// A null ContentsPos writes no rect. Otherwise all four edges are written, each as its
        /// Variable's constant or guide name.
        /// </summary>
        private void WriteRect(ContentsPos contentsPos)
        {
            if (contentsPos == null)
                return;

            Writer.StartElement(DrawingMLPrefix, "rect",
                Attrib.Create("b", TypeConverter.ToString(contentsPos.Bottom)),
                Attrib.Create("l", TypeConverter.ToString(contentsPos.Left)),
                Attrib.Create("r", TypeConverter.ToString(contentsPos.Right)),
                Attrib.Create("t", TypeConverter.ToString(contentsPos.Top)));
            Writer.EndElement();
        }
    }
}
