/*
 * Cancels border editing: it passes false for the "BorderEffectToast" toast and clears the preview
 * through BorderEffectNoneActor.
 */
namespace Talretec.PictureStyler.App
{
    internal sealed class CancelBorderEffectActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            PictureStyler.ViewHolder.ShowToast("BorderEffectToast", false);

            // Its result is ignored, so cancelling reports success even when nothing was cleared.
            BorderEffectNoneActor.Create().Run(null);

            return true;
        }
        #endregion

        #region Create Method
        public static CancelBorderEffectActor Create()
        {
            return new CancelBorderEffectActor();
        }
        #endregion
    }
}
