/*
 * Undoable action that adds a sticker from an image file to the view model's document at a given
 * transformation. The constructor asserts a view model, an existing file and a transform with a
 * rectangle. Execute returns false without a document; otherwise it runs Transaction.AddSticker
 * and records the returned undo item.
 */
using Talretec.Frame;
using Talretec.Util;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
    sealed class AddStickerAction : IAction
    {
        ViewModel ViewModel { get; set; }

        string PathName { get; set; }

        Transformation Transform { get; set; }

        /// <summary>
        /// Private, so instances come only through Create.
        /// </summary>
        AddStickerAction(ViewModel viewModel, string pathName, Transformation transform)
        {
            Debug.AssertThrow(viewModel != null);
            Debug.AssertThrow(PathUtil.ExistsFile(pathName), default(eErrorCode));
            Debug.AssertThrow(transform.Rect != null);

            this.ViewModel = viewModel;
            this.PathName = pathName;
            this.Transform = transform;
        }

        public static AddStickerAction Create(ViewModel viewModel, string pathName, Transformation transform)
        {
            return new AddStickerAction(viewModel, pathName, transform);
        }

        // interface IAction implements

        public bool Execute()
        {
            if (this.ViewModel.Doc == null)
            {
                return false;
            }

            UndoItem undoItem = Transaction.AddSticker(this.ViewModel.Doc, this.PathName, this.Transform);
            this.ViewModel.UndoManager.Record(undoItem);

            return true;
        }
    }
}
