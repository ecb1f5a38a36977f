/*
 * Cancels a pending resize by recording an undo item for the current scales and then resetting
 * both scales to 1.0.
 */
namespace Talretec.PictureStyler.App
{
    internal sealed class CancelResizeActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            PictureStyler.ViewHolder.ShowToast("ResizeToast", false);

            // The item is recorded before the scales change, so undo returns to the scales in
            // effect when cancel was pressed.
            PictureStyler.CurViewModel.UndoManager.Begin();
            PictureStyler.CurViewModel.UndoManager.Record
                (
                Service.ResizeViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), true
                );
            PictureStyler.CurViewModel.UndoManager.End();

            // FixedAspectRatio is saved, cleared while both scales are set, and then put back, so
            // the user's ratio setting survives the cancel.
            var temp = PictureStyler.CurViewModel.FixedAspectRatio;

            PictureStyler.CurViewModel.FixedAspectRatio = false;
            PictureStyler.CurViewModel.WidthScale = 1.0f;
            PictureStyler.CurViewModel.HeightScale = 1.0f;
            PictureStyler.CurViewModel.FixedAspectRatio = temp;
            return true;
        }
        #endregion

        #region Create Method
        public static CancelResizeActor Create()
        {
            return new CancelResizeActor();
        }
        #endregion
    }
}
