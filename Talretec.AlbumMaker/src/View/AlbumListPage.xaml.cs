namespace Talretec.AlbumMaker.View
{
    using System.Windows.Controls;
    using Talretec.Control;
    using Talretec.AlbumMaker.Util;
    using Talretec.AlbumMaker.Service;
    using System.Windows;
    using System.Windows.Threading;
    using Talretec.AlbumMaker.Model;
    using Talretec.AlbumMaker.DataLogic;

    /// <summary>
    /// Interaction logic for AlbumListPage.xaml
    /// </summary>
    public partial class AlbumListPage : UserControl, IPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlbumListPage"/> class.
        /// </summary>
        public AlbumListPage()
        {
            this.InitializeComponent();

            InitUtil.LoadSortList(this.sortListBox);
            // Drops the third sort choice loaded by the shared helper; if that list ever has fewer
            // than three items, this throws.
            this.sortListBox.Items.RemoveAt(2);

            // The page subscribes to the shared view model and never unsubscribes, so the view
            // model keeps each page alive.
            ViewModel.Instance.AlbumAdded += this.AlbumAdded;
            ViewModel.Instance.AlbumDeleted += this.AlbumDeleted;
        }

        /// <summary>
        /// LoadPage.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>true if Success else fail.</returns>
        public bool LoadPage(PageContext context)
        {
            this.albumListBox.ItemsSource = ViewModel.Instance.Albums;
            return true;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the sortListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void sortListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.sortListBox.SelectedValue != null)
            {
                // SelectedValue is cast straight to the sort type, so the sort list must hold that
                // type as its values.
                this.albumListBox.Sort((PhotoListBox.SortType)this.sortListBox.SelectedValue);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the albumListBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private void albumListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The stored selection is rebuilt from this event's added items only, not from every
            // selected item.
            AlbumMakerView.Instance.ClearSelectedAlbumId();
            if (e.AddedItems != null)
            {
                foreach (PhotoListBoxItem item in e.AddedItems)
                {
                    AlbumMakerView.Instance.AddSelectedAlbumId(item.Id);
                }
            }

            // The app bar is on only while the album list has a selection.
            if (this.albumListBox.SelectedItems == null || this.albumListBox.SelectedItems.Count == 0)
            {
                AlbumMakerView.Instance.SwitchAppBarState(false);
                return;
            }

            AlbumMakerView.Instance.SwitchAppBarState(true);
        }

        /// <summary>
        /// Albums the added.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="data">The data.</param>
        private void AlbumAdded(string id, object data)
        {
            // Runs at data binding priority so the new album item is already in the list when it
            // is selected.
            this.Dispatcher.Invoke(() =>
            {
                this.albumListBox.SelectedItem = this.albumListBox.GetItem(id);
            }, DispatcherPriority.DataBind);
        }

        /// <summary>
        /// Albums the deleted.
        /// </summary>
        /// <param name="id">The identifier.</param>
        private void AlbumDeleted(string id)
        {
            // The id is dropped from the selection on every page, before the page check below.
            AlbumMakerView.Instance.RemoveSelectedAlbumId(id);

            if (AlbumMakerView.Instance.CurrentPageType != PageType.AlbumList)
            {
                return;
            }

            // Once the last album is deleted, the list page is left for the previous page.
            if (AlbumTransaction.Instance.GetAllAlbums().Count == 0)
            {
                AlbumMakerView.Instance.MovePrevPage();
                return;
            }
        }
    }
}
