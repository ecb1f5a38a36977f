/*
 * Takes a snapshot of a Doc's dirty flag when the item is created, then swaps it with the live
 * flag on each Undo or Redo.
 */
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class DirtyUndoItem : UndoItem
    {
        private Doc Doc { get; set; }
        private bool IsDirty { get; set; }

        private DirtyUndoItem(Doc doc)
        {
            Debug.AssertThrow(doc != null, eErrorCode.InvalidArgument);

            Doc = doc;
            IsDirty = doc.IsDirty;
        }

        public static DirtyUndoItem Create(Doc doc)
        {
            return new DirtyUndoItem(doc);
        }

        /// <summary>
        /// Swapping instead of assigning lets one body serve both directions. For example, if the
        /// item is created while the flag is false and the flag is then set true, Undo restores
        /// false and keeps true for Redo.
        /// </summary>
        public void Undo()
        {
            var temp = Doc.IsDirty;
            Doc.IsDirty = IsDirty;
            IsDirty = temp;
        }

        public void Redo()
        {
            var temp = Doc.IsDirty;
            Doc.IsDirty = IsDirty;
            IsDirty = temp;
        }
    }
}
