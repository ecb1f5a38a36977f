/*
 * Loads the border image and the mask image named by a BorderEffect into Pixels. It then hands
 * both to ImageBorder, which changes the target Pixels in place.
 */
using Talretec.Presenter.ImageEffect;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class BorderEffectEffector : Effector
    {
        private BorderEffect BorderEffect { get; set; }

        private BorderEffectEffector(BorderEffect borderEffect)
        {
            Debug.AssertThrow(borderEffect != null, eErrorCode.InvalidArgument);

            BorderEffect = borderEffect;
        }

        public static BorderEffectEffector Create(BorderEffect borderEffect)
        {
            return new BorderEffectEffector(borderEffect);
        }

        public void Apply(Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.InvalidArgument);

            // An effect that compares equal to one built from two null paths leaves the pixels
            // untouched.
            if (BorderEffect == BorderEffect.Create(null, null))
                return;

            // 틀 이미지 경로 Pixels
            Pixels borderPathPixels = null;
            // 빼기픽셀 경로 Pixels
            Pixels maskPathPixels = null;

            // A null path leaves its Pixels null, and that null is passed on to ImageBorder.
            if (BorderEffect.BorderPathName != null)
            {
                string path = BorderEffect.BorderPathName;
                Stream stream = Stream.Load(path);
                borderPathPixels = PixelsUtil.Load(stream);
                Debug.AssertThrow(pixels != null, eErrorCode.OutOfMemory);
            }

            if (BorderEffect.MaskPathName != null)
            {
                // If the mask path names no existing file, Apply returns before ImageBorder runs.
                // The border is then not drawn either, even if it loaded.
                if (!PathUtil.ExistsFile(BorderEffect.MaskPathName))
                    return;
                Stream stream = Stream.Load(BorderEffect.MaskPathName);
                maskPathPixels = PixelsUtil.Load(stream);
                Debug.AssertThrow(pixels != null, eErrorCode.OutOfMemory);
            }

            ImageBorder.Create(borderPathPixels, maskPathPixels).Apply(pixels);
        }

    }
}
