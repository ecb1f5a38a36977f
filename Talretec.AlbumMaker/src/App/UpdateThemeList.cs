/*
 * Builds the theme list box's items once, in the constructor, with one item per album layout, each
 * showing the layout's thumbnail and name. Update does not rebuild the items; it only clears the
 * current selection.
 */
namespace Talretec.AlbumMaker.App
{
    using System.Collections.ObjectModel;
    using System.Windows.Media.Imaging;
    using System.IO;
    using Talretec.Frame;
    using Talretec.Control;
    using Talretec.AlbumMaker.Model;
    using Talretec.AlbumMaker.DataLogic;
    using Talretec.AlbumMaker.Util;
    using Talretec.AlbumMaker.Service;

    /// <summary>
    /// Update theme list.
    /// </summary>
    /// <seealso cref="Talretec.Frame.Updator" />
    internal class UpdateThemeList : Updator
    {
        /// <summary>
        /// Defines the themeList
        /// </summary>
        private PhotoListBox themeList;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateThemeList"/> class.
        /// </summary>
        public UpdateThemeList()
        {
            // The source is bound only here, so later changes to the layouts do not appear until a
            // new instance is created.
            this.BindSource();
        }

        /// <summary>
        /// The BindSource
        /// </summary>
        private void BindSource()
        {
            // Find a element bound on Updator.
            var elements = FrameManager.Instance.FindElementsById("themeList");
            this.themeList = elements[0] as PhotoListBox;

            var source = new ObservableCollection<PhotoListBoxItem>();

            source.Clear();
            Layouts layouts = LayoutTransaction.Instance.GetLayouts();
            foreach (AlbumLayout albumLayout in layouts.AlbumLayouts.Values)
            {
                // The thumbnail path is resolved against the process's current directory rather
                // than the executable's folder. A relative path "t.png" with current directory
                // "C:\App" becomes "C:\App\t.png".
                string path = Directory.GetCurrentDirectory() + "\\" + albumLayout.ThumbnailImagePath;
                BitmapImage bi = DrawingUtil.GetBitmapImage(path, 146);

                // The item id is the layout id, which lets a selected item be mapped back to its
                // layout.
                PhotoListBoxItem item = new PhotoListBoxItem(albumLayout.Id, InitUtil.CreateImage(bi));
                item.Label = albumLayout.Name;
                item.LabelHeight = 22;
                source.Add(item);
            }

            this.themeList.ItemsSource = source;
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="element">The element.</param>
        public override void Update(object element)
        {
            if (this.themeList != null)
            {
                // The selection is reset on each update, so no theme stays preselected when the
                // list is shown again.
                this.themeList.SelectedItem = null;
            }
        }
    }
}
