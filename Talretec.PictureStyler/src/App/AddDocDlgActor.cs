/*
 * Shows an open-file dialog for images and hands the selected paths to AddDocActor. The dialog
 * starts in the last opened directory when that directory still exists.
 */
using System.IO;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Util;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class AddDocDlgActor : PictureStylerActor
	{
        public static AddDocDlgActor Create()
        {
            return new AddDocDlgActor();
        }

        protected override bool OnRun(object element)
        {
            FileDialog fd;
            if (Directory.Exists(SetupManager.Instance.LastOpendDirectory)) {
                fd = new FileDialog(FileDialog.Mode.Open, FileDialog.ImageExtentions, SetupManager.Instance.LastOpendDirectory);
            }
            else {
                fd = new FileDialog(FileDialog.Mode.Open, FileDialog.ImageExtentions);
            }
            // A null or false dialog result counts as cancel and returns true. The chosen folder
            // is saved before the empty-selection check, so it is kept even when no file was
            // picked.
            if (fd.ShowDialog() ?? false) {
                SetupManager.Instance.LastOpendDirectory = fd.CurrentPath;
                if (fd.SelectedPaths.Count == 0) {
                    return true;
                }
                Actor actor = AddDocActor.Create(fd.SelectedPaths.ToArray());
                // Only a false result from AddDocActor makes this actor return false.
                if (!actor.Run(null)) {
                    return false;
                }
            }
            return true;
        }
	}
}
