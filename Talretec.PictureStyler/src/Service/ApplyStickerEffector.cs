/*
 * Flattens stickers into an image. Create draws the source pixels and the forms of a
 * FormsViewModel into one off-screen visual, both shifted by the same offset. It renders that
 * visual to a new bitmap of the given size and returns it as Pixels. ApplyStickerActor supplies
 * the layer's content size and an offset that brings forms lying left of or above the origin back
 * into view.
 */
using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
    internal sealed class ApplyStickerEffector : DataLogic.CreateEffector
    {
        #region Member Variables
        /// <summary>
        /// Pixel size of the output bitmap; content falling outside it after the offset is cropped.
        /// </summary>
        private Talretec.Type.Size Size
        {
            get;
            set;
        }

        /// <summary>
        /// Translation applied to both the image and the forms. With form bounds starting at x =
        /// -20 the offset is (20, 0), so the leftmost form lands at x = 0.
        /// </summary>
        private Talretec.Type.PointF Offset
        {
            get;
            set;
        }

        private Talretec.Model.Drawing.Forms Forms
        {
            get;
            set;
        }

        private Talretec.ViewModel.Drawing.FormsViewModel FormsViewModel
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        private ApplyStickerEffector(Type.Size size, Type.PointF offset, Talretec.ViewModel.Drawing.FormsViewModel formsViewModel)
        {
            Debug.AssertThrow(size != null, eErrorCode.NullReferenceException);
            Debug.AssertThrow(offset != null, eErrorCode.NullReferenceException);
            Debug.AssertThrow(formsViewModel != null, eErrorCode.NullReferenceException);

            this.Size = size;
            this.Offset = offset;
            this.FormsViewModel = formsViewModel;
        }
        #endregion

        #region Interface : CreateEffector
        public Type.Pixels Create(Type.Pixels pixels)
        {
            Debug.AssertThrow(pixels.Data != null, eErrorCode.NullReferenceException);

            var drawingVisual = new System.Windows.Media.DrawingVisual();
            var dc = drawingVisual.RenderOpen();
            {
                // 원본을 오프셋만큼 이동시켜 놓고
                dc.PushTransform(new System.Windows.Media.TranslateTransform(this.Offset.X, this.Offset.Y));

                dc.DrawImage(Presenter.PixelsUtil.PixelsToBitmapSource(pixels), new System.Windows.Rect(0, 0, pixels.Width, pixels.Height));

                // Forms are painted after the image so they sit on top, at scale 1.0 on both axes.
                Talretec.ViewModel.Drawing.FormsPainter.Draw(dc, this.FormsViewModel, Type.Pair<float, float>.Create(1.0f, 1.0f));
            }
            dc.Pop(); // Translate
            dc.Close();

            // Rendering at 96 DPI makes one drawing unit one pixel, so the image drawn at width ×
            // height units fills exactly that many pixels.
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(Size.CX, Size.CY, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(drawingVisual);
            return Presenter.PixelsUtil.BitmapSourceToPixels(bitmap);
        }
        #endregion

        #region Static Create Method
        public static ApplyStickerEffector Create(Type.Size size, Type.PointF offset, Talretec.ViewModel.Drawing.FormsViewModel formsViewModel)
        {
            return new ApplyStickerEffector(size, offset, formsViewModel);
        }
        #endregion
    }
}
