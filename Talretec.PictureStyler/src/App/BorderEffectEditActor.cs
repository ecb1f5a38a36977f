/*
 * Swaps the layer's previewed border effect for the one given at creation. It first records an
 * undo item for the previous effect so the change can be reverted; ApplyBorderActor later removes
 * these items when the effect is committed.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.App
{
    internal sealed class BorderEffectEditActor : PictureStylerActor
    {
        #region Member Variable
        private Service.BorderEffect BorderEffect
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private BorderEffectEditActor(Service.BorderEffect borderEffect)
        {
            // A null effect is rejected at construction; BorderEffectNoneActor passes an empty
            // effect instead of null.
            Debug.AssertThrow(borderEffect != null, eErrorCode.NullReferenceException);

            this.BorderEffect = borderEffect;
        }
        #endregion

        #region Override
        protected override bool OnRun(object element)
        {
            if(PictureStyler.CurViewModel == null)
                return false;

            // Returns false without recording undo when the effect would not change, so repeated
            // selections add no undo steps.
            if(PictureStyler.CurViewModel.LayerViewModel.BorderEffect == this.BorderEffect)
                return false;

            PictureStyler.CurViewModel.UndoManager.Record
                (
                Service.BorderEffectViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), false
                );

            PictureStyler.CurViewModel.LayerViewModel.BorderEffect = this.BorderEffect;
            return true;
        }
        #endregion

        #region Static Create Method
        public static BorderEffectEditActor Create(Service.BorderEffect borderEffect)
        {
            return new BorderEffectEditActor(borderEffect);
        }
        #endregion
    }
}
