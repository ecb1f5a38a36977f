namespace Talretec.PictureStyler.App
{
    /// <summary>
    /// Applies the stickers on the current layer to its image as one undoable step. Returns false
    /// when there is no current view model, no sticker, or the action fails.
    /// </summary>
    internal sealed class ApplyStickerActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            if(PictureStyler.CurViewModel == null)
                return false;

            var layerViewModel = PictureStyler.CurViewModel.LayerViewModel;
            if(layerViewModel.FormsViewModel.Collection.Count == 0)
                return false;

            // The pending resize is committed first, so the work area below is computed from the
            // final content size.
            ResizeActor.Create().Run(null); // 사이즈 확정

            // ApplyStickerAction에서 회전 및 뒤집기 정보를 되돌리고 다시 복구시키는 동작이 있다.
            // 되돌리는 것도 undoItem으로 취급되고, actionManager를 통해서 다시 회전 및 뒤집기 정보가 복구되지만,
            // FormSelector에는 undoItem이 생성되지 않아 처음 상태로 되돌아간다. 이를 방지하기 위해서 임시로 undoItem을 기록한다.
            // (회전 정보가 스티커 Rect에 반영되어 있기 때문)
            PictureStyler.CurViewModel.UndoManager.Begin(ViewModel.Drawing.FormSelectorUndoItem.Create(PictureStyler.CurViewModel.LayerViewModel.FormsViewModel.FormSelector));

            // 작업 영역 설정
            var size = Type.Size.Create(
                Talretec.Util.MathUtil.Round(layerViewModel.ContentsWidth),
                Talretec.Util.MathUtil.Round(layerViewModel.ContentsHeight)
                );

            // A sticker may sit above or left of the image. Shifting everything by the negative
            // bound keeps it inside the render target, e.g. Left = -12 gives X = 12.
            var offset = Type.PointF.Create(0, 0);
            if(layerViewModel.FormsViewModel.Bounds != null)
            {
                if(layerViewModel.FormsViewModel.Bounds.Left < 0)
                    offset.X = -layerViewModel.FormsViewModel.Bounds.Left;
                if(layerViewModel.FormsViewModel.Bounds.Top < 0)
                    offset.Y = -layerViewModel.FormsViewModel.Bounds.Top;
            }

            // 작업 설정
            var viewModels = PictureStyler.CurViewModel;
            var action = Service.ApplyStickerAction.Create
                (
                viewModels,
                Service.ApplyStickerEffector.Create
                    (
                    size,
                    offset,
                    layerViewModel.FormsViewModel
                    ),
                true,
                true
                );

            // 작업 실행
            var result = Frame.ActionManager.Instance.Excute(action);
            // End is called on both paths so the undo group opened by Begin is always closed.
            if(result == false)
            {
                PictureStyler.CurViewModel.UndoManager.End();
                return false;
            }

            PictureStyler.CurViewModel.UndoManager.End();

            return true;
        }
        #endregion

        #region Create Method
        public static ApplyStickerActor Create()
        {
            return new ApplyStickerActor();
        }
        #endregion
    }
}
