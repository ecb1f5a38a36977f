namespace Talretec.AlbumMaker.App
{
    using Talretec.Frame;
    using Talretec.Control;
    using Talretec.AlbumMaker.Service;
    using Talretec.AlbumMaker.View;

    /// <summary>
    /// Update album photo list.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Updator" />
    internal class UpdateAlbumPhotoList : Updator
    {
        /// <summary>
        /// Defines the list
        /// </summary>
        private PhotoListBox list;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAlbumPhotoList"/> class.
        /// </summary>
        public UpdateAlbumPhotoList()
        {
            var elements = FrameManager.Instance.FindElementsById("AlbumPhotoList");
            this.list = elements[0] as PhotoListBox;
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="element">The element.</param>
        public override void Update(object element)
        {
            // Does nothing outside the album edit page.
            if (AlbumMakerView.Instance.CurrentPageType != PageType.AlbumEdit)
            {
                return;
            }

            // When the current album has no photo entry, the list keeps whatever source it had
            // before.
            if (ViewModel.Instance.PhotosInAlbum.ContainsKey(AlbumMakerView.Instance.CurrentAlbumId))
            {
                // Binds straight to the shared collection for the album, so later changes to it
                // show without another update.
                this.list.ItemsSource = ViewModel.Instance.PhotosInAlbum[AlbumMakerView.Instance.CurrentAlbumId];
            }
        }
    }
}
