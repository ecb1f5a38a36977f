/*
 * Produces a rotated image through RotateCW, passing the Clockwise flag given at creation as its
 * second argument. Unlike the in-place effectors, it returns new Pixels.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class RotateCWEffector : DataLogic.CreateEffector
    {
        #region Member Variable
        private bool Clockwise
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private RotateCWEffector(bool clockwise)
        {
            this.Clockwise = clockwise;
        }
        #endregion

        #region Interface : CreateEffector
        public Type.Pixels Create(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            // Returns RotateCW's result directly; nothing is assigned to the input's Data here.
            return Presenter.ImageEffect.RotateCW.Create(pixels, this.Clockwise);
        }
        #endregion

        #region Static Create Method
        public static RotateCWEffector Create(bool clockwise)
        {
            return new RotateCWEffector(clockwise);
        }
        #endregion
    }
}
