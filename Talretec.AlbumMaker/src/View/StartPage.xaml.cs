using Talretec.AlbumMaker.App;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Service;
using System.Windows;
using System.Windows.Controls;

namespace Talretec.AlbumMaker.View
{
    public partial class StartPage : UserControl, IPage
    {
        /// <summary>
        /// Set to true once ViewModel.Instance raises LoadCompleted. The button handlers check it
        /// to decide whether to act now or wait.
        /// </summary>
        private bool isLoaded;

        public StartPage()
        {
            InitializeComponent();

            // The page is built before app.Run, so the view model (which starts its load) is
            // first asked for once the dispatcher runs, before any load can complete.
            Dispatcher.BeginInvoke(new System.Action(() => ViewModel.Instance.LoadCompleted += delegate { isLoaded = true; }));
        }

        /// <summary>
        /// Collapses the load-album button and the splitter column to zero width when no albums
        /// exist. Otherwise they get fixed widths of 150 and 100.
        /// </summary>
        public bool LoadPage(PageContext context)
        {
            if (AlbumTransaction.Instance.GetAllAlbums().Count == 0)
            {
                loadAlbumBtnColumn.Width = new System.Windows.GridLength(0);
                splitColumn.Width = new System.Windows.GridLength(0);
            }
            else
            {
                loadAlbumBtnColumn.Width = new System.Windows.GridLength(150);
                splitColumn.Width = new System.Windows.GridLength(100);
            }

            return true;
        }

        /// <summary>
        /// Before loading finishes, the click only subscribes a handler that opens the album list
        /// when LoadCompleted fires; afterwards it opens the list at once.
        /// </summary>
        private void loadAlbumBtn_Click(object sender, RoutedEventArgs e)
        {
            if (isLoaded == false)
            {
                ViewModel.Instance.LoadCompleted += delegate
                {
                    AlbumMakerView.Instance.OpenPage(new PageContext(PageType.AlbumList));
                    isLoaded = true;
                };
            }
            else
            {
                AlbumMakerView.Instance.OpenPage(new PageContext(PageType.AlbumList));
            }
        }

        /// <summary>
        /// Works like the load button, but runs CreateAlbum either right away or after
        /// LoadCompleted fires.
        /// </summary>
        private void newAlbumBtn_Click(object sender, RoutedEventArgs e)
        {
            if (isLoaded == false)
            {
                ViewModel.Instance.LoadCompleted += delegate
                {
                    new CreateAlbum().Run(null);
                    isLoaded = true;
                };
            }
            else
            {
                new CreateAlbum().Run(null);
            }
        }
    }
}
