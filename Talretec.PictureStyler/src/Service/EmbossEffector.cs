/*
 * Embosses Pixels by copying them into an ARGB channel, running Emboss on it and writing the
 * result back into pixels.Data.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
    internal sealed class EmbossEffector : Effector
    {
        private EmbossEffector()
        {
        }

        /// <summary>
        /// 부조기
        /// </summary>
        public static EmbossEffector Create()
        {
            return new EmbossEffector();
        }

        /// <summary>
        /// 생성된 이펙터(Effect Action)를 실행하는 메서드
        /// </summary>
        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            using (var argb = ArgbChannel.Create(pixels))
            {
                Emboss.Create().Apply(argb);
                // ToPixels must run inside the using block, before the channel is disposed.
                pixels.Data = argb.ToPixels();
            }
        }
    }
}
