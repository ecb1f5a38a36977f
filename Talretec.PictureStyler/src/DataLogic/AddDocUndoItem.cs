/*
 * Records a Doc that was added to the open document list, so that Undo can take it out again and
 * Redo can put it back. Both steps act on Transaction.Instance.Docs.
 */
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class AddDocUndoItem : UndoItem
    {
        public Doc AddedDoc { get; set; }

        private AddDocUndoItem(Doc addedDoc)
        {
            Debug.AssertThrow(addedDoc != null, eErrorCode.InvalidArgument);

            AddedDoc = addedDoc;
        }

        public static AddDocUndoItem Create(Doc addedDoc)
        {
            return new AddDocUndoItem(addedDoc);
        }

        /// <summary>
        /// Removes by reference, so the item must hold the same Doc instance that was added.
        /// </summary>
        public void Undo()
        {
            Transaction.Instance.Docs.Collection.Remove(AddedDoc);
        }

        public void Redo()
        {
            Transaction.Instance.Docs.Collection.Add(AddedDoc);
        }
    }

}
