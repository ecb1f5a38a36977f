/*
 * Switches AlbumMakerView to the photo list, but only when the album list is the current page.
 */
using Talretec.AlbumMaker.View;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    class MovePhotoList : Actor
    {
        public override bool Run(object element)
        {
            if (AlbumMakerView.Instance.CurrentPageType == PageType.AlbumList)
            {
                AlbumMakerView.Instance.OpenPage(new PageContext(PageType.PhotoList));
            }
            // Returns false in every case, including when the page was switched.
            return false;
        }
    }
}
