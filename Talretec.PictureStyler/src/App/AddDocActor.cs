/*
 * Opens a batch of image files as documents. In the "hshow" link mode each file is first copied
 * into an HShow folder under My Pictures, and downscaled if it is large; the copy's path then
 * replaces the original in the array. The paths go to an AddDocsAction run through ActionManager.
 * If that fails and some paths are reported as failed, a dialog lists them, and in "hshow" mode
 * the process then exits. Afterwards the view-model list is rebuilt and the view holder shows the
 * current view model.
 */
using System;
using System.IO;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Util;
using Talretec.PictureStyler.Service;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
    internal sealed class AddDocActor : PictureStylerActor
    {
        /// <summary>
        /// Paths to open. OnRun overwrites entries in place, and the array passed to Create is
        /// stored without a copy, so the caller's array changes as well.
        /// </summary>
        private string[] pathNames;
        private string[] PathNames
        {
            get { return pathNames; }
            set { pathNames = value; }
        }

        private AddDocActor(string[] pathNames)
        {
            PathNames = pathNames;
        }

        public static AddDocActor Create(string[] pathNames)
        {
            return new AddDocActor(pathNames);
        }

        /// <summary>
        /// Copies one image into the HShow folder and returns the new path. It returns null if
        /// loading or saving throws, and the caller then keeps the original path.
        /// </summary>
        private string MakeHShowPicture(string pathName)
        {
            string folder = PathUtil.GetMyPicturesFolderName() + "\\HShow";
            if (!Directory.Exists(folder)) {
                Directory.CreateDirectory(folder);
            }
            string path = PathUtil.GetSafePathName(PathUtil.Combine(folder, Path.GetFileName(pathName)));

            try {
                using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(pathName)) {
                    // An image is scaled only when its width is over 1920 and its height is over
                    // 1080. A landscape image gets height 1080, so 4000x3000 becomes 1440x1080.
                    // Any other image, square ones included, gets width 1920, so 2000x3000 becomes
                    // 1920x2880. The other side keeps the aspect ratio and is truncated by the int
                    // cast.
                    if ((bmp.Width > 1920) && (bmp.Height > 1080)) {
                        System.Drawing.Size sz = new System.Drawing.Size();
                        if (bmp.Width > bmp.Height) {
                            sz.Height = 1080;
                            sz.Width = (int)(bmp.Width * ((double)sz.Height / bmp.Height));
                        }
                        else {
                            sz.Width = 1920;
                            sz.Height = (int)(bmp.Height * ((double)sz.Width / bmp.Width));
                        }
                        using (System.Drawing.Bitmap bmp2 = new System.Drawing.Bitmap(bmp, sz)) {
                            bmp2.Save(path);
                        }
                    }
                    else {
                        bmp.Save(path);
                    }
                }
            }
            catch (Exception) {
                return null;
            }
            return path;
        }

        protected override bool OnRun(object element)
        {
            // LinkModeName is compared by value, so a null mode skips the copy step.
            if ("hshow".Equals(PictureStyler.LinkModeName)) {
                for (int i = 0; i < PathNames.Length; i ++) {
                    string path = MakeHShowPicture(PathNames[i]);
                    if (path != null) {
                        PathNames[i] = path;
                    }
                }
            }
            AddDocsAction action = AddDocsAction.Create(PathNames);
            // A false result with no failed paths shows no dialog and carries on to the refresh.
            if (!ActionManager.Instance.Excute(action)) {
                if (action.FailPathNames.Count > 0) {
                    string message = Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_02") + Environment.NewLine;
                    foreach (string path in action.FailPathNames) {
                        message = message + path + Environment.NewLine;
                    }
                    AppDialog fileOpenFail = new AppDialog(Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_01"), message, Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Ok"));
                    fileOpenFail.ShowDialog();

                    if ("hshow".Equals(PictureStyler.LinkModeName)) {
                    	// In hshow mode, a failure to open ends the whole process with exit code 0
                    	// once the dialog closes.
                    	Environment.Exit(0);
                    }
                }
            }

            // Runs whether or not the action succeeded: it rebuilds the view-model list and shows
            // its current entry.
            ViewModels.Instance.Init();
            PictureStyler.CheckThumbnailView();
            PictureStyler.ViewHolder.ViewModel = ViewModels.Instance.Current;

            return true;
        }
	}
}
