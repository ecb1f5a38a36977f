/*
 * Keeps a Doc's width and height from the moment the item is created. On each Undo or Redo it
 * swaps them with the doc's current size, then raises a ResizeDoc change notice.
 */
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class ResizeDocUndoItem : UndoItem
    {
        private Doc Doc { get; set; }
        private int Width { get; set; }
        private int Height { get; set; }

        private ResizeDocUndoItem(Doc doc)
        {
            Debug.AssertThrow(doc != null, eErrorCode.InvalidArgument);

            Doc = doc;
            Width = doc.Width;
            Height = doc.Height;
        }

        public static ResizeDocUndoItem Create(Doc doc)
        {
            return new ResizeDocUndoItem(doc);
        }

        /// <summary>
        /// Example: the item is created at 800x600 and the doc is then resized to 400x300. Undo
        /// sets 800x600 and keeps 400x300; Redo swaps them back. The notice is raised only after
        /// both sizes are set.
        /// </summary>
        public void Undo()
        {
            var w = Doc.Width;
            Doc.Width = Width;
            Width = w;

            var h = Doc.Height;
            Doc.Height = Height;
            Height = h;

            Doc.NotifyChanged("ResizeDoc");
        }

        public void Redo()
        {
            var w = Doc.Width;
            Doc.Width = Width;
            Width = w;

            var h = Doc.Height;
            Doc.Height = Height;
            Height = h;

            Doc.NotifyChanged("ResizeDoc");
        }
    }
}
