/*
 * Swaps Transaction.Instance.CurDoc with a stored Doc, so undo and redo of a document selection
 * use the same exchange.
 */
using Talretec.DataLogic;
using Talretec.Type;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class SelectDocUndoItem : UndoItem
    {
        public Doc CurDoc { get; set; }

        /// <summary>
        /// There is no null check: a null curDoc is stored and later installed as the current doc.
        /// </summary>
        private SelectDocUndoItem(Doc curDoc)
        {
            CurDoc = curDoc;
        }

        public static SelectDocUndoItem Create(Doc curDoc)
        {
            return new SelectDocUndoItem(curDoc);
        }

        public void Undo()
        {
            var temp = Transaction.Instance.CurDoc;
            Transaction.Instance.CurDoc = CurDoc;
            CurDoc = temp;
        }

        public void Redo()
        {
            Undo();
        }
    }
}
