/*
 * Records a Doc's position before it leaves the document list, so Undo can reinsert it at the same
 * index and Redo can remove it again.
 */
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class RemoveDocUndoItem : UndoItem
    {
        private int RemoveIndex { get; set; }
        private Doc Doc { get; set; }

        private RemoveDocUndoItem(Docs docs, Doc doc)
        {
            Debug.AssertThrow(docs != null, eErrorCode.InvalidArgument);
            Debug.AssertThrow(doc != null, eErrorCode.InvalidArgument);

            // The index is read at construction, so Create must run while doc is still in docs. A
            // doc that is not in the list gives -1 and fails the next assert.
            RemoveIndex = docs.Collection.IndexOf(doc);
            Debug.AssertThrow(RemoveIndex != -1, eErrorCode.IndexOutOfRange);
            Doc = doc;
        }

        public static RemoveDocUndoItem Create(Docs docs, Doc doc)
        {
            return new RemoveDocUndoItem(docs, doc);
        }

        /// <summary>
        /// Acts on Transaction.Instance.Docs, not on the docs given to Create. For example, a doc
        /// removed from index 2 goes back to index 2.
        /// </summary>
        public void Undo()
        {
            Transaction.Instance.Docs.Collection.Insert(RemoveIndex, Doc);
        }

        public void Redo()
        {
            Transaction.Instance.Docs.Collection.Remove(Doc);
        }
    }

}
