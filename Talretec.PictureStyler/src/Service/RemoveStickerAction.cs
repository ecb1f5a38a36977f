/*
 * Undoable removal of stickers from the view model's document. Create without a list leaves the
 * target list null, which Execute treats as removing every sticker through RemoveAllSticker. A
 * list of indices removes only those stickers through RemoveSticker. Execute returns false with no
 * document or an empty list, and otherwise records the undo item.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
    sealed class RemoveStickerAction : IAction
    {
        ViewModel ViewModel { get; set; }

        // array of index of the sticker
        List<int> TargetForms { get; set; }

        RemoveStickerAction(ViewModel viewModel, List<int> targetForms)
        {
            Debug.AssertThrow(viewModel != null);

            this.ViewModel = viewModel;

            this.TargetForms = targetForms;
        }

        public static RemoveStickerAction Create(ViewModel viewModel)
        {
            return new RemoveStickerAction(viewModel, null);
        }

        public static RemoveStickerAction Create(ViewModel viewModel, List<int> targetForms)
        {
            return new RemoveStickerAction(viewModel, targetForms);
        }

        // interface IAction implements

        public bool Execute()
        {
            if (this.ViewModel.Doc == null)
            {
                return false;
            }
            // An empty list is rejected rather than read as "all", so null and empty mean
            // different things.
            if (this.TargetForms != null && this.TargetForms.Count == 0)
            {
                return false;
            }

            UndoItem undoItem = null;
            if (this.TargetForms != null)
            {
                undoItem = Transaction.RemoveSticker(this.ViewModel.Doc, this.TargetForms);
            }
            else
            {
                undoItem = Transaction.RemoveAllSticker(this.ViewModel.Doc);
            }
            this.ViewModel.UndoManager.Record(undoItem);

            return true;
        }
    }
}
