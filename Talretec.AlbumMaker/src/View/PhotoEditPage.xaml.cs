/*
 * Shows one catalog photo and lets it be fitted, shown at natural size or rotated. LoadPage takes
 * the image id from a PhotoEditPageContext, loads the file if it exists, clears earlier rotation
 * and fits the photo; Rotate animates by a relative angle, and a flag blocks new rotations until
 * the animation completes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;

using Talretec.Control;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.Service;
using IO = System.IO;

namespace Talretec.AlbumMaker.View
{
    public partial class PhotoEditPage : UserControl, IPhotoEditPage
    {
        private string currentImageId = string.Empty;

        private bool isRotating = false;
        private DoubleAnimation angleAnimation = new DoubleAnimation();

        public PhotoEditPage()
        {
            InitializeComponent();
            angleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            angleAnimation.AccelerationRatio = 0.33;
            angleAnimation.DecelerationRatio = 0.33;
            angleAnimation.Completed += new EventHandler(angleAnimation_Completed);
        }

        public string CurrentImageId
        {
            get
            {
                return currentImageId;
            }
        }

        public bool LoadPage(PageContext context)
        {
            // 로딩이 오래되는 경우 이전 사진을 보여주게 되므로 로딩 전에 리셋.
            this.image.Source = null;

            PhotoEditPageContext photoEditPageContext = context as PhotoEditPageContext;
            // A context of any other type fails the assertion.
            Talretec.Type.Debug.AssertThrow(photoEditPageContext != null, Type.eErrorCode.NullReference);
            currentImageId = photoEditPageContext.ImageId;

            Model.Image photoEditPageImage = CatalogTransaction.Instance.GetImage(photoEditPageContext.ImageId);
            if (System.IO.File.Exists(photoEditPageImage.Path))
            {
                image.Source = DrawingUtil.GetBitmapImage(photoEditPageImage.Path);
            }
            else
            {
                image.Source = null; // 사진이 파일시스템에 없을 경우 null
            }
            // Clearing the transform drops the previous photo's rotation, so each photo opens
            // unrotated.
            image.LayoutTransform = null;
            SizeToFit();

            // 페이지에 진입하여 이미지 scaling이 끝난 후 아이콘 갱신 액션을 부름.
            // 페이지 로딩 액션이 끝난 후에 실행되는 것이므로 이 시점에 갱신을 시켜본다.
            App.UpdateThumbnailList updater = new App.UpdateThumbnailList() ;
            updater.Update(null);

            return true;
        }

        public void SizeToOriginal()
        {
            // Auto scroll bars let the image take its natural pixel size and be scrolled when
            // larger than the viewer.
            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.image.Stretch = Stretch.None;
        }

        public void SizeToFit()
        {
            // Disabled scroll bars make the scroll viewer give the image only its viewport size,
            // so Uniform stretch shrinks it to fit while keeping its aspect ratio.
            this.scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            this.image.Stretch = Stretch.Uniform;
        }

        public void Rotate(double angle)
        {
            // A call during a running animation is ignored, so the target angle is always worked
            // out from a settled angle.
            if (isRotating == true)
                return;

            if ((this.image.LayoutTransform is RotateTransform) == false)
            {
                this.image.LayoutTransform = new RotateTransform();
            }

            // The new target is relative to the current angle, and the animation holds its end
            // value, so two clockwise turns go 0 to 90 to 180; the angle is not reduced modulo
            // 360.
            angleAnimation.To = (this.image.LayoutTransform as RotateTransform).Angle + angle;
            isRotating = true;
            this.image.LayoutTransform.BeginAnimation(RotateTransform.AngleProperty, angleAnimation, HandoffBehavior.Compose);
        }

        private void angleAnimation_Completed(object sender, EventArgs e)
        {
            isRotating = false;
        }
    }
}
