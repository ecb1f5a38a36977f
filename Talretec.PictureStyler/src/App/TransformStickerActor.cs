/*
 * Applies a list of new transformations to the forms whose indexes are given, through
 * TransformStickerAction, inside one undo group that begins with the form selector's state. Both
 * lists come in through the constructor or Create and are stored as the same list objects.
 */
using Talretec.PictureStyler.Service;
using Talretec.Type;

namespace Talretec.PictureStyler.App
{
    #region =====================================================================================================================

    internal sealed class TransformStickerActor : PictureStylerActor
    {
        #region ----- CTor -----

        private List<Transformation> NewTransforms { get; set; }
        private List<int> TargetForms { get; set; }

        public TransformStickerActor(List<Transformation> newTransforms, List<int> targetForms)
        {
            NewTransforms = newTransforms;
            TargetForms = targetForms;
        }

        public static TransformStickerActor Create(List<Transformation> newTransforms, List<int> targetForms)
        {
            return new TransformStickerActor(newTransforms, targetForms);
        }

        #endregion

        #region ----- Methods -----

        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null)
                return false;

            // A null or empty target list returns false before any undo group is opened.
            if (TargetForms == null || TargetForms.Count == 0)
                return false;

            // The undo group is headed by a FormSelectorUndoItem for the current form selector,
            // and both branches below close it with End.
            PictureStyler.CurViewModel.UndoManager.Begin(ViewModel.Drawing.FormSelectorUndoItem.Create(PictureStyler.CurViewModel.LayerViewModel.FormsViewModel.FormSelector));

            TransformStickerAction action = TransformStickerAction.Create(PictureStyler.CurViewModel, NewTransforms, TargetForms);
            bool result = Frame.ActionManager.Instance.Excute(action);

            // Unlike the effect actors, this method passes Excute's result back as its own return
            // value.
            if (result == false)
            {
                PictureStyler.CurViewModel.UndoManager.End();

                return false;
            }

            PictureStyler.CurViewModel.UndoManager.End();

            return true;
        }

        #endregion
    }

    #endregion             
}
