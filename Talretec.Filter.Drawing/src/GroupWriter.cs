/*
 * Writes a Group as a grpSp element in three steps: its non-visual properties (nvGrpSpPr), then
 * its group shape properties, then every child form. The element is closed last so the children
 * are nested inside it. The non-visual part places a cNvGrpSpPr, which carries the optional lock
 * flags, between the cNvPr and nvPr entries written by NvPrWriter. Child forms go through
 * FormCollectionWriter with the same writer, prefixes, relationships, image manager and dpi, so a
 * group inside a group recurses back here.
 */
using Talretec.Type;
using Talretec.IO;
using Talretec.Model.Drawing;
using Talretec.Util;

namespace Talretec.Filter.Drawing
{
    internal sealed class GroupWriter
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
        /// Only the writer and the two element prefixes are required here. relationPrefix,
        /// relationships, imageSaveManager and dpi are only stored and handed on to the property
        /// and child writers.
        /// </summary>
        private GroupWriter(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            Debug.AssertThrow(writer != null);
            Debug.AssertThrow(prefix != null);
            Debug.AssertThrow(drawingMLPrefix != null);

            this.writer = writer;
            this.prefix = prefix;
            this.drawingMLPrefix = drawingMLPrefix;
            this.relationPrefix = relationPrefix;
            this.relationships = relationships;
            this.imageSaveManager = imageSaveManager;
            this.dpi = dpi;
        }

        /// <summary>
        /// Group Writer 생성
        /// </summary>
        /// <param name="writer">사용할 XmlWriter</param>
        /// <param name="prefix">사용할 namespace</param>
        /// <param name="drawingMLPrefix">사용할 namespace</param>
        /// <param name="relationPrefix">relation namespace</param>
        /// <param name="dpi">dpi</param>
        /// <returns></returns>
        public static GroupWriter Create(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, int dpi)
        {
            // Each call returns a new instance. The writer keeps no state beyond these values, so
            // one can be created per group.
            return new GroupWriter(writer, prefix, drawingMLPrefix, relationPrefix, relationships, imageSaveManager, dpi);
        }

        /// <summary>
        /// group 출력
        /// </summary>
        /// <param name="group">출력할 group</param>
        public void Write(Group group)
        {
            Debug.AssertThrow(group != null);

            // Everything written before the matching EndElement below becomes content of grpSp.
            // The steps must therefore stay in this order: non-visual properties, group shape
            // properties, children.
            Writer.StartElement(Prefix, "grpSp");

            WriteNvGrpSpPr(group);

            GroupShapePropertyWriter groupShapePropWriter
                = GroupShapePropertyWriter.Create(Writer, Prefix, DrawingMLPrefix, RelationPrefix,
                this.Relationships, this.ImageSaveManager, Dpi);
            groupShapePropWriter.Write(group.GroupShapeProperty);

            // Children are written in list order after grpSpPr. An empty Childs list leaves grpSp
            // with only its two property elements.
            FormCollectionWriter.Write(Writer, Prefix, DrawingMLPrefix, RelationPrefix, this.Relationships,
                this.ImageSaveManager, Dpi, group.Childs);

            Writer.EndElement();
        }

        private void WriteNvGrpSpPr(Group group)
        {
            Debug.AssertThrow(group != null);

            Writer.StartElement(Prefix, "nvGrpSpPr");

            NvPrWriter.WriteCNvPr(Writer, Prefix, group);
            WriteCNvGrpSpPr(group);
            NvPrWriter.WriteNvPr(Writer, Prefix, group);

            Writer.EndElement();
        }

        private void WriteCNvGrpSpPr(Group group)
        {
            Debug.AssertThrow(group != null);

            // cNvGrpSpPr is written even when the group has no lock set; in that case it stays
            // empty.
            Writer.StartElement(Prefix, "cNvGrpSpPr");

            WriteLocks(group.Locks);

            Writer.EndElement();
        }

        /// <summary>
        /// A null lock set writes no grpSpLocks element at all. A set with no flags writes an empty
        /// grpSpLocks. Only locks that are set are written, as "true"; a missing attribute means the
        /// lock is off.
        /// </summary>
        private void WriteLocks(Flag<eLockType> locks)
        {
            if (locks == null)
                return;

            // grpSpLocks is the only element in this class written with DrawingMLPrefix; its
            // container cNvGrpSpPr uses Prefix.
            Writer.StartElement(DrawingMLPrefix, "grpSpLocks");

            // Attributes come out in this fixed order. For example, a set with only noMove and
            // noRot on gives grpSpLocks noMove="true" noRot="true".
            if (locks[eLockType.noChangeAspect])
                Writer.Attrib("noChangeAspect", "true");
            if (locks[eLockType.noGrp])
                Writer.Attrib("noGrp", "true");
            if (locks[eLockType.noMove])
                Writer.Attrib("noMove", "true");
            if (locks[eLockType.noResize])
                Writer.Attrib("noResize", "true");
            if (locks[eLockType.noRot])
                Writer.Attrib("noRot", "true");
            if (locks[eLockType.noSelect])
                Writer.Attrib("noSelect", "true");
            if (locks[eLockType.noUngrp])
                Writer.Attrib("noUngrp", "true");

            Writer.EndElement(); // grpSpLocks
        }
    }
}
