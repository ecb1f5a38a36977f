/*
 * Runs Oil with a clamped level and radius on a YCbCr channel built from the Pixels, then writes
 * the result back into pixels.Data.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class OilEffector : Effector
    {
        private int Levels { get; set; } = 32;
        private int Radius { get; set; } = 4;

        private OilEffector(int level, int radius)
        {
            // Clamping keeps Oil in range. For example, level 300 becomes 256 and radius 0 becomes
            // 1.
            Levels = level.Clamp(2, 256);
            Radius = radius.Clamp(1, 20);

        }

        /// <summary>
        /// 유화기
        /// </summary>
        /// <param name="level"> 유화 적용 레벨 (2 ~ 256)</param>
        /// <param name="radius">유화크기 (1 ~ 20 )</param>
        public static OilEffector Create(int level, int radius)
        {
            return new OilEffector(level, radius);
        }

        /// <summary>
        /// 생성된 이펙터(Effect Action)를 실행하는 메서드
        /// </summary>
        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // Unlike the ARGB-based effectors, Oil works on a Ycbcr255Channel built from pixels.
            var ycbcr = Ycbcr255Channel.Create(pixels);
            Oil.Create(Levels, Radius).Apply(ycbcr);
            pixels.Data = ycbcr.ToPixels();
        }
    }
}
