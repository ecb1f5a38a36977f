/*
 * Adds film grain to Pixels through an ARGB channel. The grain amount and density are limited to
 * fixed ranges when the effector is built.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class FilmGrainEffector : Effector
    {
        private float Amount { get; set; } = 10;
        private float Density { get; set; } = 0.2f;

        private FilmGrainEffector(float amount, float density)
        {
            // Out-of-range input is clamped. For example, amount 150 becomes 100 and density -0.5
            // becomes 0.
            Amount = amount.Clamp(0, 100);
            Density = density.Clamp(0, 1);
        }

        /// <summary>
        /// 필름 입자기
        /// </summary>
        /// <param name="amount">입자 수 (0 ~ 100)</param>
        /// <param name="density">입자 밀도 (0 ~ 1)</param>
        public static FilmGrainEffector Create(float amount, float density)
        {
            return new FilmGrainEffector(amount, density);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // The result is written back to pixels.Data before the channel is disposed.
            using (var argb = ArgbChannel.Create(pixels))
            {
                FilmGrain.Create(Amount, Density).Apply(argb);
                pixels.Data = argb.ToPixels();
            }
        }
    }
}
