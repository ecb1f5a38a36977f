/*
 * Applies Marble to the Pixels directly, with no channel conversion. Turbulence and offset pass
 * through unchecked.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
    internal sealed class MarbleEffector : Effector
    {
        private float Turbulence { get; set; }
        private int Offset { get; set; }

        private MarbleEffector(float turbulance, int offset)
        {
            Turbulence = turbulance;
            Offset = offset;
        }

        public static MarbleEffector Create(float turbulance, int offset)
        {
            return new MarbleEffector(turbulance, offset);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // A new Marble is built on each Apply, so one effector can be reused on many images.
            Marble.Create(Turbulence, Offset).Apply(pixels);
        }
    }
}
