/*
 * Commits the border effect currently previewed on the layer. It drops earlier border-edit undo
 * steps, clears the preview, and runs an ApplyBorderAction carrying the captured effect through
 * the shared ActionManager.
 */
namespace Talretec.PictureStyler.App
{
    internal sealed class ApplyBorderActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            if(PictureStyler.CurViewModel == null)
                return false;

            // There is nothing to apply when the preview equals an empty effect made from two
            // nulls, the same value BorderEffectNoneActor uses.
            if(PictureStyler.CurViewModel.LayerViewModel.BorderEffect == Service.BorderEffect.Create(null, null))
                return false;

            PictureStyler.CurViewModel.UndoManager.RemoveAllPrev("BorderEffectViewModelUndoItem");

            // The effect is read before the reset below, or the action would receive the empty
            // effect.
            var borderEffect = PictureStyler.CurViewModel.LayerViewModel.BorderEffect;
            PictureStyler.CurViewModel.LayerViewModel.BorderEffect = Service.BorderEffect.Create(null, null); // 보여지고 있는 효과 초기화 (이미지에는 적용하지 않음)

            var action = Service.ApplyBorderAction.Create(PictureStyler.CurViewModel, borderEffect, true, true);
            Frame.ActionManager.Instance.Excute(action);

            return true;
        }
        #endregion

        #region Create Method
        public static ApplyBorderActor Create()
        {
            return new ApplyBorderActor();
        }
        #endregion
    }
}
