/*
 * Switches the photo view to the item selected in a photo list box, treating a missing selection
 * or a reselection of the current photo as no change.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Type;

namespace Talretec.AlbumMaker.App
{
    internal class ChangePhoto : Actor
    {
        #region Override methods

        public override bool Run(object element)
        {
            PhotoListBox pListBox = element as PhotoListBox;
            if (pListBox != null && pListBox.SelectedItem != null)
            {
                string id = (pListBox.SelectedItem as Talretec.Control.PhotoListBoxItem).Id;

                // Comparing against the view's current id skips reloading the same photo; Run
                // returns true only when a different photo is shown.
                if (id.Equals(AlbumMakerView.Instance.CurrentImageId)) // 같은 사진을 선택했을 땐 무시
                    return false;

                AlbumMakerView.Instance.ChangePhoto(id);
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}
