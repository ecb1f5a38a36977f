/*
 * Describes one border choice from its thumbnail file: the thumbnail path, optional border and
 * mask image paths beside it, and an Image control showing the thumbnail. The constructor derives
 * the sibling paths from the file name before its first dot and keeps each path only if that file
 * exists. The bitmap is built once and cached, and Dispose only drops the Image reference.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
	sealed class BorderViewModel : IDisposable
	{
		string thumbPathName = null;
		public string ThumbPathName
		{
			get
			{
				return this.thumbPathName;
			}
			private set
			{
				Debug.AssertThrow(value != null);
				this.thumbPathName = value;
			}
		}

		public string BorderPathName { get; private set; }
		public string MaskPathName { get; private set; }

		BitmapSource cachedBitmapSource = null;
		BitmapSource BitmapSource
		{
			get
			{
				// Created on first read and reused afterwards.
				if(this.cachedBitmapSource == null)
				{
                    BitmapImage bi = new BitmapImage(new Uri(this.ThumbPathName));
                    bi.CreateOptions = BitmapCreateOptions.DelayCreation | BitmapCreateOptions.IgnoreColorProfile;
                    this.cachedBitmapSource = bi;
				}

				return this.cachedBitmapSource;
			}
		}

		Image content = null;
		public Image Content
		{
			get
			{
				return content;
			}
		}

		public string Text { get; set; }

		BorderViewModel(string thumbPathName)
		{
			Debug.AssertThrow(PathUtil.ExistsFile(thumbPathName));

			this.ThumbPathName = thumbPathName;
            string thumbFileName = PathUtil.ParseFileName(thumbPathName);
            string folderName = PathUtil.ParseFolderName(thumbPathName);
            // For folder/heart.thumb.png the stem is heart, so heart.border.png and heart.mask.png
            // are looked up in the same folder. A name without a dot leaves both paths null.
            int temp = thumbFileName.IndexOf('.');
            string substring = null;

            if (temp != -1)
            {
                substring = thumbFileName.Substring(0, temp);
            }
            if (substring != null)
            {
                string borderPathName = PathUtil.Combine(folderName, substring + ".border.png");
                string maskPathName = PathUtil.Combine(folderName, substring + ".mask.png");

                if (PathUtil.ExistsFile(borderPathName))
                {
                    this.BorderPathName = borderPathName;
                }
                if (PathUtil.ExistsFile(maskPathName))
                {
                    this.MaskPathName = maskPathName;
                }
            }

			this.content = new Image();
			this.content.Source = this.BitmapSource;
			this.content.Stretch = System.Windows.Media.Stretch.Uniform;
		}

		public static BorderViewModel Create(string pathName)
		{
			return new BorderViewModel(pathName);
		}

		public void Dispose()
		{
			this.content = null;
		}
	}
}
