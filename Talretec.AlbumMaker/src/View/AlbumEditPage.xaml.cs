/*
 * Shows one album's pages in the albumBook slideshow and keeps the page-number text box and the
 * total label in step with it. LoadPage takes an AlbumEditPageContext; an album with no images is
 * deleted after a dialog and the call returns false, otherwise the album is selected and its pages
 * are loaded or refreshed. Page loading runs on a background thread that fills
 * albumBook.AlbumPageInfos with one AlbumPageInfo per page and then jumps to a chosen page.
 * ViewModel album and photo events either reload every page or replace one page entry. The text
 * box and the SlideChanged handler feed each other, and isSlideChanging stops the echo between
 * them.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Threading;
using Talretec.Control;
using Talretec.Util;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.Manager;

namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// AlbumEditPage.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class AlbumEditPage : UserControl, IPage
    {
        /// <summary>
        /// Page most recently reloaded by PhotoUpdated, or -1 for none; a SystemIdle callback sets
        /// it back to -1.
        /// </summary>
        int lastUpdatedPageIndex = -1;

        /// <summary>
        /// Context from the last LoadPage call; it is null before then, and both update handlers do
        /// nothing while it is null.
        /// </summary>
        AlbumEditPageContext aepc = null;
        /// <summary>
        /// The one running page-loading worker; LoadAlbumPages aborts it before starting another.
        /// </summary>
        Thread loadThread = null;

        /// <summary>
        /// Stays empty until LoadPage accepts an album that has images.
        /// </summary>
        string currentAlbumId = string.Empty;
        public string CurrentAlbumId { get { return currentAlbumId; } }

        public AlbumEditPage()
        {
            InitializeComponent();

            // 화질 조정
            RenderOptions.SetBitmapScalingMode(albumBook, System.Windows.Media.BitmapScalingMode.HighQuality);
            // Pixel snapping works with the HighQuality scaling set above to keep page bitmaps
            // sharp.
            albumBook.SnapsToDevicePixels = true;
            albumBook.Transition = SlideShow.TransitionType.FadeAndBlur;

            // Each slide change pushes the new index and total into the text box and label.
            albumBook.SlideChanged += new SlideShow.SlideChangeEventHandler(albumBook_SlideChanged);

            // Typing a page number moves the slideshow to that page.
            currentPageIndex.TextChanged += new TextChangedEventHandler(currentPageIndex_TextChanged);

            // 앨범, 사진Update 이벤트 핸들러 추가
            ViewModel.Instance.AlbumUpdated += new AlbumUpdatedEventHandler(AlbumUpdated);
            // The handlers are attached per instance in the constructor, so events can arrive
            // before LoadPage, which is why both check aepc.
            ViewModel.Instance.PhotoUpdated += new UpdatedEventHandler(PhotoUpdated);
        }

        /// <summary>
        /// Returns false after deleting the album when it has no images; returns true once the
        /// album is selected and the title box is ready for editing.
        /// </summary>
        public bool LoadPage(PageContext context)
        {
            albumBook.Transition = SlideShow.TransitionType.FadeAndBlur;
            // AlbumPage makes TotalPageCount and the loading window count AlbumPageInfos rather
            // than bitmap paths.
            albumBook.SourceType = SlideShow.ImageSourceType.AlbumPage;
            
            aepc = context as AlbumEditPageContext;
            // Any context that is not an AlbumEditPageContext, as well as null, makes aepc null
            // and throws here.
            Talretec.Type.Debug.AssertThrow(aepc != null, Talretec.Type.eErrorCode.NullArgument);

            // An empty album is never shown: the user only confirms the dialog, and the album is
            // deleted either way.
            if (AlbumTransaction.Instance.GetImageCount(aepc.AlbumId) == 0)
            {
                AppDialog appDlg = new AppDialog(StringManager.GetString("IDS_DeleteAlbum"), StringManager.GetString("IDS_AppDlg_17"), StringManager.GetString("IDS_Confirm"));
                appDlg.ShowDialog();

                AlbumTransaction.Instance.DeleteAlbum(aepc.AlbumId);
                return false;
            }
            else
            {
                currentAlbumId = aepc.AlbumId;
                AlbumMakerView.Instance.ClearSelectedAlbumId();
                // Clearing first leaves this album as the only selected one.
                AlbumMakerView.Instance.AddSelectedAlbumId(aepc.AlbumId);

                // In IsLorviBexMode the pages load directly from the first page; otherwise only
                // RefreshAlbum is called here.
                if (App.AlbumMaker.IsLorviBexMode)
                {
                    LoadAlbumPages(aepc, 0);
                }
                else
                {
                    AlbumTransaction.Instance.RefreshAlbum(this.currentAlbumId); 
                }

                // 타이틀 탬플릿 텍스트박스는 편집 상태로 설정
                var res = Frame.FrameManager.Instance.FindElementsById("Title");
                // Requires at least one element with id "Title" and treats the first match as a
                // Talretec TextBox.
                var txtBox = res[0] as Talretec.Control.TextBox;
                txtBox.IsEnabled = true;
                txtBox.Focus();
                txtBox.SelectAll();

                return true;
            }            
        }

        /// <summary>
        /// Cancels the previous worker, empties the page list, and starts a fresh worker that will
        /// show viewingPageIndex once the list is refilled.
        /// </summary>
        private void LoadAlbumPages(AlbumEditPageContext aepc, int viewingPageIndex)
        {
            Talretec.Type.Debug.AssertThrow(aepc != null, Talretec.Type.eErrorCode.NullArgument);

            // 로드 중인 Thread를 Abort
            if (loadThread != null && loadThread.IsAlive)
            {
                loadThread.Abort();
                loadThread = null;
            }          

            // Clearing raises Reset in SlideShow, which drops all slide images and the shown
            // content.
            albumBook.AlbumPageInfos.Clear();

            // BackgroundWorker
            loadThread = new Thread(new ParameterizedThreadStart(LoadAlbumPagesWorker));
            // A background thread does not keep the process alive if the page closes while
            // loading.
            loadThread.IsBackground = true;
            loadThread.Start(viewingPageIndex);
        }

        /// <summary>
        /// Runs on the worker thread. For an album of 3 pages and viewingPageIndex 2 it adds
        /// entries for pages 0, 1 and 2, sets the label to " / 3", then shows page 2.
        /// </summary>
        private void LoadAlbumPagesWorker(object viewingPageIndex)
        {
            // 데이터 로드
            Model.Album album = AlbumTransaction.Instance.GetAlbum(aepc.AlbumId);

            // A missing or empty album leaves the page list empty and the total label unchanged.
            if ((album == null) || (album.Pages == null) || (album.Pages.Count == 0)) { return; }

            albumBook.IsInitializing = true;
            for (int index = 0; index < album.Pages.Count; index++)
            {                
                // Each Add waits for SlideShow's collection handler on the UI thread, so a
                // matching Image exists before the next page is added.
                albumBook.AlbumPageInfos.Add(new AlbumPageInfo(aepc.AlbumId, index));                
            }
            albumBook.IsInitializing = false;

            this.Dispatcher.Invoke(new Action(
                delegate
                {
                    totalPageCount.Content = " / " + albumBook.TotalPageCount;
                }),
                System.Windows.Threading.DispatcherPriority.DataBind);

            // Set only after the list is full, so the index lies inside the slides that now exist.
            albumBook.CurrentSlideIndex = (int)viewingPageIndex; 
        }

        /// <summary>
        /// Acts only on events for the album being shown. PhotoAdded jumps to the last page,
        /// NameChanged does nothing, RefreshLayout returns to the first page, and any other type
        /// keeps the current page or clamps it to the last one, e.g. current index 7 in an album
        /// now of 5 pages reloads at index 4.
        /// </summary>
        private void AlbumUpdated(string albumId, AlbumUpdateType type, object data, params object[] args)
        {
            // data is expected to be the updated Model.Album; its Id is read as soon as aepc is
            // set.
            var album = data as Model.Album;
            if ((aepc != null) && album.Id.Equals(aepc.AlbumId))
            {
                if(type == AlbumUpdateType.PhotoAdded)
                {
                    LoadAlbumPages(aepc, album.Pages.Count-1);
                }
                else if (type == AlbumUpdateType.NameChanged)
                {

                }
                else if (type == AlbumUpdateType.RefreshLayout)
                {
                    LoadAlbumPages(aepc, 0);
                }
                else
                {
                    if (albumBook.CurrentSlideIndex < album.Pages.Count)
                    {
                        LoadAlbumPages(aepc, albumBook.CurrentSlideIndex);
                    }
                    else
                    {
                        LoadAlbumPages(aepc, album.Pages.Count - 1);
                    }
                }
            }
        }

        private void PhotoUpdated(string id, object data)
        {
            if (aepc == null) { return; }

            // -1 means the photo is on no page of this album.
            int targetPageIndex = AlbumTransaction.Instance.GetPageIndex(this.aepc.AlbumId, id);
            // Ignores updates for pages the worker has not yet added.
            if ((targetPageIndex != -1) && (albumBook.AlbumPageInfos.Count > targetPageIndex))
            {
                this.Dispatcher.Invoke(new Action(
                    delegate
                    {
                        // Replacing the entry raises Replace in SlideShow, which redraws that
                        // slide's bitmap.
                        this.albumBook.AlbumPageInfos[targetPageIndex] = new AlbumPageInfo(this.aepc.AlbumId, targetPageIndex);
                        // Reassigning the same index reloads the current slide so the new photo
                        // appears; lastUpdatedPageIndex stops the same page from being reloaded
                        // again and again until the dispatcher goes idle.
                        if (albumBook.CurrentSlideIndex == targetPageIndex && lastUpdatedPageIndex != targetPageIndex)
                        {
                            albumBook.CurrentSlideIndex = targetPageIndex;
                            lastUpdatedPageIndex = targetPageIndex;
                            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle,
                                new Action(delegate { lastUpdatedPageIndex = -1; }));
                        }
                    }),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);

                // 바쁜 UI 스레드에게 뭔가 할 일을 하라는 기회를 준다. - 현재 뷰만 변경.
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// True while albumBook_SlideChanged writes the text box, so the TextChanged it causes does
        /// not set CurrentSlideIndex back.
        /// </summary>
        bool isSlideChanging;
        /// <summary>
        /// Input is 1-based and clamped to the page count: "0" gives index 0, and "99" with 12
        /// pages gives index 11. Empty or non-numeric text is ignored; with no pages the index
        /// becomes -1, which the slideshow stores but does not display.
        /// </summary>
        private void currentPageIndex_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (StringUtil.IsNullOrEmpty(currentPageIndex.Text)) { return; }

            int inputIndex;
            if (!int.TryParse(currentPageIndex.Text, out inputIndex)) { return; }
            if (inputIndex < 1)
            {
                inputIndex = 1;
            }
            else if (inputIndex > albumBook.AlbumPageInfos.Count)
            {
                inputIndex = albumBook.AlbumPageInfos.Count;
            }

            if (!isSlideChanging) { albumBook.CurrentSlideIndex = inputIndex-1; }
            
        }        

        /// <summary>
        /// Shows the 1-based index, so slide index 4 of 12 reads "5" and " / 12".
        /// </summary>
        private void albumBook_SlideChanged(int slideIndex)
        {
            isSlideChanging = true;
            this.Dispatcher.Invoke(new Action(
                delegate
                {
                    // Setting Text raises currentPageIndex_TextChanged at once, while
                    // isSlideChanging is still true.
                    currentPageIndex.Text = (albumBook.CurrentSlideIndex + 1).ToString();
                    totalPageCount.Content = " / " + albumBook.TotalPageCount;
                }),
                System.Windows.Threading.DispatcherPriority.DataBind);
            isSlideChanging = false;
        }
    }

    /// <summary>
    /// Base context that tells the page host which kind of page to load.
    /// </summary>
    public class PageContext
    {
        public PageContext(PageType type)
        {
            this.Type = type;       
        }

        public PageType Type { get; private set; }
    }

    /// <summary>
    /// The only context type LoadPage accepts.
    /// </summary>
    public sealed class AlbumEditPageContext : PageContext
    {
        public AlbumEditPageContext(string albumId)
            : base(PageType.AlbumEdit)
        {
            this.AlbumId = albumId;            
        }

        public string AlbumId { get; private set; }
    }

    /// <summary>
    /// Names the image shown by the photo edit page.
    /// </summary>
    public sealed class PhotoEditPageContext : PageContext 
    {
        public PhotoEditPageContext(string imageId)
            : base(PageType.PhotoEdit)
        {
            this.ImageId = imageId;            
        }

        public string ImageId { get; private set; }
    }

    /// <summary>
    /// Identifies one album page by album id and page index; SlideShow draws it with
    /// DrawingUtil.GetAlbumSheetBitmap.
    /// </summary>
    public class AlbumPageInfo
    {
        public AlbumPageInfo(string albumId, int pageIndex)
        {
            AlbumId = albumId;
            PageIndex = pageIndex;
        }

        public string AlbumId { get; private set; }
        public int PageIndex { get; private set; }
    }  
}
