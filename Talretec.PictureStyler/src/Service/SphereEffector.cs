/*
 * Applies the Sphere effect directly to the Pixels. The centre and radius are derived from the
 * image size and from ratios clamped at construction. The three-argument factory sets isBall
 * false, and the one-argument factory sets it true.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class SphereEffector : DataLogic.Effector
    {
        #region Member Variable
        private float CenterRatio = 0.5f;
        private float RadiusRatio = 0.25f;
        private float RefractionIndex = 1.5f;
        private bool IsBall = true;
        #endregion

        #region Constructor
        private SphereEffector(float centerRatio, float radiusRatio, float refractionIndex, bool isBall)
        {
            this.CenterRatio = Talretec.Util.MathUtil.Clamp(centerRatio, 0.0f, 1.0f);
            this.RadiusRatio = Talretec.Util.MathUtil.Clamp(radiusRatio, 0.0f, 1.0f);
            this.RefractionIndex = Talretec.Util.MathUtil.Clamp(refractionIndex, 1.0f, 3.0f);
            this.IsBall = isBall;
        }
        #endregion

        #region Interface : Effector
        public void Apply(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            var rx = pixels.Width * RadiusRatio;
            var ry = pixels.Height * RadiusRatio;
            // The larger axis radius is used for both radii: an 800×600 image with ratio 0.25
            // gives 200 and 150, so r = 200.
            var r = Talretec.Util.MathUtil.Max(rx, ry);
            // A zero radius (ratio 0 or an empty image) leaves the pixels unchanged.
            if(r == 0)
                return;

            // The centre uses the same ratio on both axes, so 0.5 puts it at the image centre.
            Presenter.ImageEffect.Sphere.Create(
                pixels.Width * this.CenterRatio,
                pixels.Height * this.CenterRatio,
                r,
                r,
                this.RefractionIndex,
                this.IsBall)
                .Apply(pixels);
        }
        #endregion

        #region Static Create Method
        public static SphereEffector Create(float centerRatio, float radiusRatio, float refractionIndex)
        {
            return new SphereEffector(centerRatio, radiusRatio, refractionIndex, false);
        }
        public static SphereEffector Create(float centerRatio)
        {
            // Refraction 0.0 is raised to 1.0 by the constructor's clamp, and radius ratio 1.0
            // makes r the larger image dimension.
            return new SphereEffector(centerRatio, 1.0f, 0.0f, true);
        }
        #endregion
    }
}
