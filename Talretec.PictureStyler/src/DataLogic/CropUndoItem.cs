/*
 * Groups the undo items of a crop into one step. Undo and Redo only call the GroupUndoItem
 * versions, so the base class does all the work.
 */
using Talretec.DataLogic;
using Talretec.PictureStyler.Model;

namespace Talretec.PictureStyler.DataLogic
{
    internal sealed class CropUndoItem : GroupUndoItem
    {
        private CropUndoItem()
        {
        }

        public static CropUndoItem Create()
        {
            return new CropUndoItem();
        }

        public override void Undo()
        {
            base.Undo();
        }

        public override void Redo()
        {
            base.Redo();
        }
    }
}
