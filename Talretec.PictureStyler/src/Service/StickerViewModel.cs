/*
 * Represents one sticker picture file for display. It keeps the path, lazily builds a WPF bitmap
 * from it, and wraps that bitmap in an Image control with Uniform stretch. Size reports the
 * bitmap's pixel dimensions, and both Size and the control read the same cached bitmap, so the
 * bitmap object is created once per sticker.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
    internal sealed class StickerViewModel : IDisposable
    {
        private string pathName = null;
        private BitmapSource cachedBitmapSource = null;
        private Image content = null;

        public string PathName
        {
            get { return this.pathName; }
            private set
            {
                Debug.AssertThrow(value != null, eErrorCode.InvalidPointer);
                this.pathName = value;
            }
        }

        private BitmapSource BitmapSource
        {
            get
            {
                // The constructor triggers this on its first access, so the cache is already
                // filled for every constructed sticker.
                if (this.cachedBitmapSource == null)
                {
                    BitmapImage bitmapImage = new BitmapImage(new Uri(this.PathName));
                    bitmapImage.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;
                    this.cachedBitmapSource = bitmapImage;
                }

                return this.cachedBitmapSource;
            }
        }

        public Type.Size Size
        {
            get { return Type.Size.Create(this.BitmapSource.PixelWidth, this.BitmapSource.PixelHeight); }
        }

        public Image Content
        {
            get { return this.content; }
        }

        public string Text
        {
            get;
            set;
        }

        private StickerViewModel(string pathName)
        {
            // A missing file fails here, before any bitmap is built; the sticker list catches this
            // and skips the entry.
            Debug.AssertThrow(PathUtil.ExistsFile(pathName), eErrorCode.FileNotFound);

            this.PathName = pathName;

            this.content = new Image();
            this.content.Source = this.BitmapSource;
            this.content.Stretch = Stretch.Uniform;
        }

        public static StickerViewModel Create(string pathName)
        {
            return new StickerViewModel(pathName);
        }

        public void Dispose()
        {
            // Only drops the reference to the Image control; the cached bitmap is kept.
            this.content = null;
        }
    }
}
