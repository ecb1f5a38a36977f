/*
 * Clears the border preview by delegating to BorderEffectEditActor with an effect created from two
 * nulls, and returns that actor's result.
 */
namespace Talretec.PictureStyler.App
{
    internal sealed class BorderEffectNoneActor : PictureStylerActor
    {
        #region Override
        protected override bool OnRun(object element)
        {
            // The result is false when no document is open or nothing changes.
            var result = BorderEffectEditActor.Create(Service.BorderEffect.Create(null, null)).Run(element);
            return result;
        }
        #endregion

        #region Create Method
        public static BorderEffectNoneActor Create()
        {
            return new BorderEffectNoneActor();
        }
        #endregion
    }
}
