/*
 * Keeps the photo-edit screen's thumbnail strip in step with the image being edited. On the
 * PhotoEdit page it looks up the list box by element id, binds it once to the selected images,
 * then selects the current image and scrolls to it.
 */
#region Using Directives

using System.Collections;

using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using Talretec.Frame;

#endregion

namespace Talretec.AlbumMaker.App
{
    /// <summary>
    /// 사진 편집창에서 이미지 선택창을 업데이트 하는 갱신자 클래스
    /// </summary>
    internal class UpdateThumbnailList : Updator
    {
        #region Updator members
        public override void Update(object element)
        {
            if (AlbumMakerView.Instance.CurrentPageType != PageType.PhotoEdit)
            {
                return;
            }

            // The lookup result is indexed at zero, so an element with this id must exist; only
            // the first match is used.
            IList list = FrameManager.Instance.FindElementsById("PhotoListPage_ThumbnailList");
            PhotoListBox thumbnailList = list[0] as PhotoListBox;
            // ItemsSource is assigned only while unset, so later updates reuse the same bound
            // collection.
            if (thumbnailList.ItemsSource == null)
            {
                thumbnailList.ItemsSource = ViewModel.Instance.SelectedImages;
            }

            if (AlbumMakerView.Instance.CurrentPageType != PageType.PhotoEdit)
            {
                return; 
            }

            thumbnailList.SelectedItem = thumbnailList.GetItem(AlbumMakerView.Instance.CurrentImageId);
            thumbnailList.ScrollToIndex(thumbnailList.SelectedIndex);
        }
        #endregion
    }
}
