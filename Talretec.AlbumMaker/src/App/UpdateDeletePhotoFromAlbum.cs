namespace Talretec.AlbumMaker.App
{
    using System.Windows.Controls;
    using Talretec.Frame;
    using Talretec.Control;

    /// <summary>
    /// Update delete photo from album.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Updator" />
    internal class UpdateDeletePhotoFromAlbum : Updator
    {
        /// <summary>
        /// Defines the deleteBtn
        /// </summary>
        private Button deleteBtn;

        /// <summary>
        /// Defines the list
        /// </summary>
        private PhotoListBox list;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateDeletePhotoFromAlbum"/> class.
        /// </summary>
        public UpdateDeletePhotoFromAlbum()
        {
            // Both elements must exist when this is made; the first match of each id is used.
            var elements = FrameManager.Instance.FindElementsById("AlbumPhotoList");
            this.list = elements[0] as PhotoListBox;

            elements = FrameManager.Instance.FindElementsById("DeletePhotoFromAlbumBtn");
            this.deleteBtn = elements[0] as Button;
        }

        /// <summary>
        /// Update.
        /// </summary>
        public void Update()
        {
            // Lets callers refresh the button without passing an element.
            this.Update(null);
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="element">The element.</param>
        public override void Update(object element)
        {
            // The delete button is on only while at least one photo in the album list is selected.
            if (this.list.SelectedItems != null && this.list.SelectedItems.Count != 0)
            {
                this.deleteBtn.IsEnabled = true;
                return;
            }

            this.deleteBtn.IsEnabled = false;
        }
    }
}
