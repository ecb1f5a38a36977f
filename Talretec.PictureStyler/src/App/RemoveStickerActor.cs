using Talretec.Type;
namespace Talretec.PictureStyler.App
{
    /// <summary>
    /// Removes the stickers whose indices are listed in TargetForms, as one undoable step.
    /// </summary>
    internal sealed class RemoveStickerActor : PictureStylerActor
    {
        private Type.List<int> TargetForms
        {
            get;
            set;
        }
        #region Constructor
        public RemoveStickerActor(Type.List<int> targetForms)
        {
            TargetForms = targetForms;
        }
        #endregion

        #region Override
        protected override bool OnRun(object element)
        {
            if(PictureStyler.CurViewModel == null)
                return false;

            // With a null or empty list nothing is removed, and no undo group is opened.
            if((this.TargetForms == null) || (this.TargetForms.Count == 0))
                return false;

            // RemoveStickerAction에서 회전 및 뒤집기 정보를 되돌리고 다시 복구시키는 동작이 있다.
            // 되돌리는 것도 undoItem으로 취급되고, actionManager를 통해서 다시 회전 및 뒤집기 정보가 복구되지만,
            // FormSelector에는 undoItem이 생성되지 않아 처음 상태로 되돌아간다. 이를 방지하기 위해서 임시로 undoItem을 기록한다.
            // (회전 정보가 스티커 Rect에 반영되어 있기 때문)
            PictureStyler.CurViewModel.UndoManager.Begin(ViewModel.Drawing.FormSelectorUndoItem.Create(PictureStyler.CurViewModel.LayerViewModel.FormsViewModel.FormSelector));

            var action = Service.RemoveStickerAction.Create(PictureStyler.CurViewModel, this.TargetForms);
            // The action's result is ignored, so this returns true once the group is closed, even
            // if nothing was removed.
            Frame.ActionManager.Instance.Excute(action);

            PictureStyler.CurViewModel.UndoManager.End();

            return true;
        }
        #endregion

        #region Create Method
        public static RemoveStickerActor Create(Type.List<int> targetForms)
        {
            return new RemoveStickerActor(targetForms);
        }
        #endregion
    }
}
