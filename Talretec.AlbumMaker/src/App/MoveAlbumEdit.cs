/*
 * Opens the album editor for the first album selected in AlbumMakerView, returning false when
 * nothing is selected.
 */
using Talretec.AlbumMaker.View;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    class MoveAlbumEdit : Actor
    {
        public override bool Run(object element)
        {
            if (AlbumMakerView.Instance.SelectedAlbumIds.Count == 0)
            {
                return false;
            }

            AlbumMakerView.Instance.OpenPage(new AlbumEditPageContext(AlbumMakerView.Instance.SelectedAlbumIds[0]));
            return true;
        }
    }
}
