namespace Talretec.PictureStyler.App
{
    /// <summary>
    /// Removes every sticker on the current layer and hides the sticker toast. This has no null
    /// check for CurViewModel, unlike RemoveStickerActor.
    /// </summary>
    internal sealed class CancelStickerActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            PictureStyler.ViewHolder.ShowToast("StickerEffectToast", false);

            // RemoveStickerAction에서 회전 및 뒤집기 정보를 되돌리고 다시 복구시키는 동작이 있다.
            // 되돌리는 것도 undoItem으로 취급되고, actionManager를 통해서 다시 회전 및 뒤집기 정보가 복구되지만,
            // FormSelector에는 undoItem이 생성되지 않아 처음 상태로 되돌아간다. 이를 방지하기 위해서 임시로 undoItem을 기록한다.
            // (회전 정보가 스티커 Rect에 반영되어 있기 때문)
            PictureStyler.CurViewModel.UndoManager.Begin(ViewModel.Drawing.FormSelectorUndoItem.Create(PictureStyler.CurViewModel.LayerViewModel.FormsViewModel.FormSelector));

            // The overload without a list targets all stickers, not a selected subset.
            var action = Service.RemoveStickerAction.Create(PictureStyler.CurViewModel);
            Frame.ActionManager.Instance.Excute(action);

            PictureStyler.CurViewModel.UndoManager.End();

            return true;
        }
        #endregion

        #region Create Method
        public static CancelStickerActor Create()
        {
            return new CancelStickerActor();
        }
        #endregion
    }
}
