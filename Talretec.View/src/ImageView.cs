/*
 * Shows a bitmap stretched over the element's whole rendered area, redrawing whenever Image is
 * replaced.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talretec.View
{
    public class ImageView : FrameworkElement
    {
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
            "Image",
            typeof(BitmapSource),
            typeof(ImageView),
            new FrameworkPropertyMetadata()
            {
                PropertyChangedCallback = Image_PropertyChanged,
            });



        public BitmapSource Image
        {
            get
            {
                return (BitmapSource)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }



        private ImageView()
            : base()
        {
        }
        public static ImageView Create()
        {
            return new ImageView();
        }



        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // A null image leaves the element blank.
            if (Image == null)
            {
                return;
            }

            // The image fills ActualWidth by ActualHeight with no regard to aspect ratio: a 100 by
            // 50 bitmap in a 200 by 200 element is drawn 200 by 200.
            drawingContext.DrawImage(
                Image,
                new Rect(0d, 0d, this.ActualWidth, this.ActualHeight));
        }

        /// <summary>
        /// Image has no AffectsRender flag, so the callback invalidates the visual itself.
        /// </summary>
        private static void Image_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var imageView = d as ImageView;
            imageView.InvalidateVisual();
        }
    }
}
