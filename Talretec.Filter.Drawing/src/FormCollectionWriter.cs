/*
 * Serializes a list of drawing forms in list order. For each item it checks the runtime type and
 * passes the item to a new picture, connection, shape or group writer. Every writer is built from
 * the same output writer, prefixes, relationships, image manager and dpi. Groups go to
 * GroupWriter, which calls back into this method for their children, so nested groups are written
 * recursively.
 */
using Talretec.Type;
using Talretec.IO;
using Talretec.Model.Drawing;

namespace Talretec.Filter.Drawing
{
    internal static class FormCollectionWriter
    {
        public static void Write(XmlWriter writer, string prefix, string drawingMLPrefix, string relationPrefix,
            Relationships relationships, ImageSaveManager imageSaveManager, int dpi, List<Form> collection)
        {
            foreach (Form item in collection)
            {
                // The checks run in this order, so an item that matches more than one type goes
                // only to the first matching writer.
                if (item is Picture)
                {
                    PictureWriter pictureWriter = PictureWriter.Create(writer, prefix, drawingMLPrefix, relationPrefix,
                        relationships, imageSaveManager, dpi);
                    pictureWriter.Write(item as Picture);
                }
                else if (item is Connection)
                {
                    ConnectionWriter connectionWriter = ConnectionWriter.Create(writer, prefix, drawingMLPrefix, relationPrefix,
                        relationships, imageSaveManager, dpi);
                    connectionWriter.Write(item as Connection);
                }
                else if (item is Shape)
                {
                    ShapeWriter shapeWriter = ShapeWriter.Create(writer, prefix, drawingMLPrefix, relationPrefix,
                        relationships, imageSaveManager, dpi);
                    shapeWriter.Write(item as Shape);
                }
                else if (item is Group)
                {
                    GroupWriter groupWriter = GroupWriter.Create(writer, prefix, drawingMLPrefix, relationPrefix,
                        relationships, imageSaveManager, dpi);
                    groupWriter.Write(item as Group);
                }
                else
                    Debug.Assert(false);
            }
        }
    }
}
