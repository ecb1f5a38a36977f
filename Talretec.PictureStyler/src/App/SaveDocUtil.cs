/*
 * Puts pending edits into a document's image and writes it to disk. ApplyEdit runs, in order, a
 * resize for non-unit scales, a crop and rotate in RotateCrop mode, the border, and the stickers;
 * each action is executed directly rather than through ActionManager. Save overwrites the source
 * path when the file's metadata carries the PictureStyler tag or the mode is hshow. Otherwise it
 * writes a PNG named after the source into My Pictures. The write goes through SaveDocAction with
 * that tag, and in "pe" mode the link data is updated afterwards.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Util;
using Talretec.PictureStyler.Service;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
    using ViewModel = Talretec.PictureStyler.Service.ViewModel;

    internal sealed class SaveDocUtil
	{
		/// <summary>
		/// Reports a file as locked when opening it for reading throws an IOException; otherwise
		/// the stream is closed at once. A missing file also counts as locked, since
		/// FileNotFoundException derives from IOException. Other exceptions, such as access denial,
		/// propagate to the caller.
		/// </summary>
		private static bool IsFileLocked(string path)
		{
			FileStream stream = null;
        	try {
	            stream = File.OpenRead(path);
			}
			catch (IOException) {
        	    return true;
			}
			finally {
    			if (stream != null) {
					stream.Close();
    			}
    		}
	        return false;
		}

        /// <summary>
        /// Each step runs only when its edit differs from the neutral value: scales of 1, an
        /// all-zero crop rectangle with 0 degrees, a border effect built from two nulls, and an
        /// empty sticker collection.
        /// </summary>
        public static void ApplyEdit(ViewModel viewModel) {
            Debug.AssertThrow(viewModel != null);

            if (viewModel.WidthScale != 1.0f || viewModel.HeightScale != 1.0f) {
                float width = viewModel.DocWidth;
                float height = viewModel.DocHeight;
                // For example, a document 3000 wide with WidthScale 0.5 is resized to a width of
                // 1500.
                int nextWidth = MathUtil.Round(viewModel.DocWidth * viewModel.WidthScale);
                int nextHeight = MathUtil.Round(viewModel.DocHeight * viewModel.HeightScale);
                ResizeDocAction resizeAction = ResizeDocAction.Create(viewModel, Size.Create(nextWidth, nextHeight), false, false);
                resizeAction.Execute();
            }
            if (viewModel.EditMode == ViewModel.eEditMode.RotateCrop) {
            	if (viewModel.CropRect != OffsetRect.Create(0.0f, 0.0f, 0.0f, 0.0f) || viewModel.Angle != Degree.Create(0.0f)) {
                    CropDocAction cropAction = CropDocAction.Create(viewModel, viewModel.CropRect, viewModel.Angle, false, false);
                    cropAction.Execute();
                }
            }
            if (viewModel.LayerViewModel.BorderEffect != BorderEffect.Create(null, null)) {
                ApplyBorderAction borderAction = ApplyBorderAction.Create(viewModel, viewModel.LayerViewModel.BorderEffect, false, false);
                borderAction.Execute();
            }
            if (viewModel.LayerViewModel.FormsViewModel.Collection.Count != 0) {
                Size FormsSize = Size.Create(MathUtil.Round(viewModel.LayerViewModel.ContentsWidth), MathUtil.Round(viewModel.LayerViewModel.ContentsHeight));
                PointF FormsPoint = PointF.Create(0, 0);
                // Stickers are drawn on a canvas of the rounded contents size. A negative left or
                // top bound shifts them right or down by that amount, so Left -20 gives X 20.
                if (viewModel.LayerViewModel.FormsViewModel.Bounds != null) {
                    if (viewModel.LayerViewModel.FormsViewModel.Bounds.Left < 0) {
                        FormsPoint.X = -viewModel.LayerViewModel.FormsViewModel.Bounds.Left;
                    }
                    if (viewModel.LayerViewModel.FormsViewModel.Bounds.Top < 0) {
                        FormsPoint.Y = -viewModel.LayerViewModel.FormsViewModel.Bounds.Top;
                    }
                }
                ApplyStickerAction stickerAction = ApplyStickerAction.Create(viewModel, ApplyStickerEffector.Create(FormsSize, FormsPoint, viewModel.LayerViewModel.FormsViewModel), false, false);
                stickerAction.Execute();
            }
        }

        public static void Save(ViewModel viewModel)
        {
			Debug.AssertThrow(viewModel != null);

            string srcPath = viewModel.PathName;
            string parentFolder = PathUtil.GetMyPicturesFolderName();
            // In hshow mode the HShow subfolder is used, and it is created if needed.
            if ("hshow".Equals(PictureStyler.LinkModeName)) {
				parentFolder += "\\HShow";
				if (!Directory.Exists(parentFolder)) {
					Directory.CreateDirectory(parentFolder);
				}
            }

            string newFileName = string.Empty;
            bool isCoverSave = false;
            // A locked or missing file is never overwritten. Otherwise its metadata is read, and
            // only a /Text/Tag value equal to PictureStyler allows overwriting; any failure while
            // reading counts as untagged.
            if (IsFileLocked(srcPath)) {
            	isCoverSave = false;
            }
            else {
	            try {
	                using (FileStream fs = new FileStream(srcPath, FileMode.Open, FileAccess.Read)) {
	                    BitmapFrame frame = BitmapFrame.Create(fs, BitmapCreateOptions.IgnoreColorProfile, BitmapCacheOption.OnLoad);
	                    BitmapMetadata md = frame.Metadata as BitmapMetadata;
	                    if (md != null && md.ContainsQuery("/Text/Tag")) {
	                        string tag = md.GetQuery("/Text/Tag") as string;
	                        if ("PictureStyler".Equals(tag)) {
	                            isCoverSave = true;
	                        }
	                    }
	                }
	            }
	            catch {
	                isCoverSave = false;
	            }
            }
            newFileName = PathUtil.ParseFileNameWidthoutExtension(srcPath);
            string oldPath = srcPath;
            // An untagged file outside hshow mode gets a .png name in the parent folder, passed
            // through PathUtil.GetSafePathName. oldPath keeps the source path for the link data.
            if (!isCoverSave && !"hshow".Equals(PictureStyler.LinkModeName)) {
                srcPath = PathUtil.GetSafePathName(PathUtil.Combine(parentFolder, newFileName + ".png"));
            }

            // An existing target file has its ReadOnly and Hidden attributes cleared before it is
            // written.
            if (PathUtil.ExistsFile(srcPath)) {
                PathUtil.SetFileInfo(srcPath, false, false);
                FileInfo fi = new FileInfo(srcPath);
                fi.Attributes &= ~(FileAttributes.ReadOnly);
                fi.Attributes &= ~(FileAttributes.Hidden);
            }

            SaveDocAction action = SaveDocAction.Create(viewModel, srcPath, "PictureStyler");
            // Link data changes only when the save succeeds in pe mode. SaveLinkData pairs the old
            // and new paths only when a new file was written rather than the source overwritten.
            if (ActionManager.Instance.Excute(action)) {
            	if ("pe".Equals(PictureStyler.LinkModeName)) {
            		if (!isCoverSave) {
                		DocumentInfo.SaveLinkData(oldPath, srcPath);
            		}
            		DocumentInfo.UpdateLinkDataFlag(srcPath);
            	}
            }
        }
	}
}
