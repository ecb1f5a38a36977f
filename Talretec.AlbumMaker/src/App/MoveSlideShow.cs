/*
 * Opens a slideshow window whose content depends on the current page and selection.
 */
using Talretec.AlbumMaker.View;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    class MoveSlideShow : Actor
    {
        public override bool Run(object element)
        {
            // Checks are tried in order. Album pages with a selected album show the first selected
            // album; photo pages with selected images show those images. Any other case opens a
            // slideshow built with no arguments.
            if ((AlbumMakerView.Instance.CurrentPageType == PageType.AlbumList || AlbumMakerView.Instance.CurrentPageType == PageType.AlbumEdit)
                && AlbumMakerView.Instance.SelectedAlbumIds.Count != 0)
            {
                new SlideShowWindow(AlbumMakerView.Instance.SelectedAlbumIds[0]).Show();
            }
            else if ((AlbumMakerView.Instance.CurrentPageType == PageType.PhotoEdit || AlbumMakerView.Instance.CurrentPageType == PageType.PhotoList)
                && AlbumMakerView.Instance.SelectedImageIds.Count != 0)
            {
                new SlideShowWindow(AlbumMakerView.Instance.SelectedImageIds).Show();
            }
            else
            {
                new SlideShowWindow().Show();
            }
            // Returns false on every branch.
            return false;
        }
    }
}
