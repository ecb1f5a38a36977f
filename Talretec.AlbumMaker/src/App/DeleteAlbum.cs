/*
 * Asks the user to confirm, then deletes the first selected album through AlbumTransaction and
 * clears the album selection in AlbumMakerView.
 */
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.Control;

namespace Talretec.AlbumMaker.App
{
    class DeleteAlbum : Actor
    {
        public override bool Run(object element)
        {
            AppDialog appDialog = new AppDialog(StringManager.GetString("IDS_AppDlg_05"), StringManager.GetString("IDS_AppDlg_06"), StringManager.GetString("IDS_Delete"), StringManager.GetString("IDS_Cancel"));
            var result = appDialog.ShowDialog();

            // Only an explicit true result deletes; cancel or a null result leaves the album
            // untouched.
            if (result.GetValueOrDefault() && result.HasValue)
            {
                // Only the first selected id is deleted, even when several albums are selected.
                AlbumTransaction.Instance.DeleteAlbum(AlbumMakerView.Instance.SelectedAlbumIds[0]);
                AlbumMakerView.Instance.ClearSelectedAlbumId();
            }
            // Returns true whether or not the user confirmed.
            return true;
        }
    }
}
