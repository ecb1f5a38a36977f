using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Talretec.Control;
using Talretec.Type;
using Talretec.AlbumMaker.Util;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Model;
using Ext = Talretec.Control.Extensions;
using System.Windows.Threading;
using Point = System.Windows.Point;

namespace Talretec.AlbumMaker.View
{   
    /// <summary>
    /// SlideShowWindow.xaml에 대한 상호 작용 논리
    /// </summary>
	public partial class SlideShowWindow : Window
    {
        /// <summary>
        /// Builds a window for every image in the catalog; the images are loaded on a background
        /// thread after the constructor returns.
        /// </summary>
        public SlideShowWindow()
        {
            this.InitializeComponent();

            InitSlideWindow();
            LoadSlides();
        }

        /// <summary>
        /// Builds a window for the given image ids, shown in the order they are enumerated.
        /// </summary>
        public SlideShowWindow(IEnumerable<String> imageIds)
        {
            this.InitializeComponent();

            InitSlideWindow();
            LoadSlides(imageIds);
        }

        /// <summary>
        /// Builds a window that plays the pages of the named album as rendered bitmaps.
        /// </summary>
        public SlideShowWindow(String albumName)
        {
            this.InitializeComponent();

            InitSlideWindow();
            LoadSlides(albumName);
        }

        /// <summary>
        /// Shared setup for all constructors; it must run after InitializeComponent so the named
        /// controls exist.
        /// </summary>
        private void InitSlideWindow()
        {
            this.Owner = Application.Current.MainWindow;
          
            // 슬라이드쇼 전환효과 콤보박스
            tranTypeList.Items.Add(new ExtListBoxItem("FadeAndBlur", StringManager.GetString("IDS_FadeAndBlur")));
            tranTypeList.Items.Add(new ExtListBoxItem("Book", StringManager.GetString("IDS_Book")));
            tranTypeList.Items.Add(new ExtListBoxItem("Star", StringManager.GetString("IDS_Star")));
            // Setting SelectedIndex raises tranTypeList_SelectionChanged, which applies
            // FadeAndBlur to the slideshow.
            tranTypeList.SelectedIndex = 0;     // 기본설정은 FadeAndBlur

            // 슬라이드쇼 교체이벤트 핸들러
            slideshow.AutoReverse = true;
            slideshow.SlideChanged += new SlideShow.SlideChangeEventHandler(slideshow_SlideChanged);

            // The timer hides the menus and cursor after three seconds without mouse movement
            // during playback.
            timer.Interval = TimeSpan.FromSeconds(3);
            timer.Tick += new EventHandler(timer_Tick);
        }

        private void LoadSlides()
        {
			// Only one loader thread may fill the slide list, so a running one is aborted before
			// the list is cleared and refilled.
			if (loadThread != null)
			{
				loadThread.Abort();
				loadThread = null;
			}
			
			// 카탈로그에 들어있는 모든 이미지들을 로딩한다.
            ObservableCollection<Talretec.Control.PhotoListBoxItem> items = new ObservableCollection<PhotoListBoxItem>();
            foreach (String imageId in CatalogTransaction.Instance.GetAllImages().Keys)
            {
                items.Add(ViewModel.CreateItem(CatalogTransaction.Instance.GetImage(imageId)));

            }
            // The loader's ids are read from thumbnailList.Items, so ItemsSource has to be set
            // before the thread starts.
            thumbnailList.ItemsSource = items;

			// 출처 타입을 비트맵으로 설정한다.
			slideshow.SourceType = SlideShow.ImageSourceType.Bitmap;


			// 슬라이드의 이미지를 빈 이미지로 초기화 해준다.
			slideshow.BitmapInfos.Clear();

			// 이미지들을 비동기로 읽어들인다.
			loadThread = new Thread(LoadImages);
			loadThread.IsBackground = true;
			// The ids are copied into a list here on the UI thread, so the loader thread never
			// reads thumbnailList.Items.
			loadThread.Start(thumbnailList.Items.Cast<PhotoListBoxItem>().Select(item => item.Id).ToList());
        }

        private void LoadSlides(IEnumerable<String> imageIds)
        {
			if (loadThread != null)
			{
				loadThread.Abort();
				loadThread = null;
			}

            // 앨범에 있던 모든 이미지들을 로딩한다.
            ObservableCollection<Talretec.Control.PhotoListBoxItem> items = new ObservableCollection<PhotoListBoxItem>();
            foreach (String imageId in imageIds)
            {
                items.Add(ViewModel.CreateItem(CatalogTransaction.Instance.GetImage(imageId)));
            }
            thumbnailList.ItemsSource = items;

            // 출처 타입을 비트맵으로 설정한다.
            slideshow.SourceType = SlideShow.ImageSourceType.Bitmap;

            // 슬라이드의 이미지를 빈 이미지로 초기화 해준다.
            slideshow.BitmapInfos.Clear();
            
            // 이미지들을 비동기로 읽어들인다.
			loadThread = new Thread(LoadImages);
			loadThread.IsBackground = true;
            loadThread.Start(thumbnailList.Items.Cast<PhotoListBoxItem>().Select(item=>item.Id).ToList());
        }

        /// <summary>
        /// Album pages reach the thumbnail strip one at a time from the loader thread, not from
        /// this method.
        /// </summary>
        private void LoadSlides(String albumName)
        {
			if (loadThread != null)
			{
				loadThread.Abort();
				loadThread = null;
			}

            // 출처 타입을 앨범 페이지로 설정한다.
            slideshow.SourceType = SlideShow.ImageSourceType.AlbumPage;

			// 슬라이드의 이미지를 빈 이미지를 초기화 해준다.
			slideshow.AlbumPageInfos.Clear();

			// 이미지들을 비동기로 읽어들인다. 
			loadThread = new Thread(LoadAlbumSheet);
			loadThread.IsBackground = true;
			loadThread.Start(albumName);
        }


        /// <summary>
        /// Runs on the loader thread and is started with an IEnumerable of image ids.
        /// </summary>
        private void LoadImages(object selectedImages)
        {
			Debug.AssertThrow(selectedImages != null, eErrorCode.NullArgument);

			// Count() and ElementAt(i) are called on every pass; for a lazy sequence each walks
			// it, so n ids cost about n squared steps.
			IEnumerable<String> selectedImageIds = selectedImages as IEnumerable<String>;
		
			// 이미지 로딩을 시작한다.
			slideshow.IsInitializing = true;

            // 카탈로그에 있는 이미지들을 읽어들인다.
            for (int i = 0; i < selectedImageIds.Count(); ++i)
            {
                slideshow.BitmapInfos.Add(CatalogTransaction.Instance.GetImage(selectedImageIds.ElementAt(i)).Path);
            }

            // 이미지 로딩이 끝났다.
			slideshow.IsInitializing = false;
        }

        /// <summary>
        /// Runs on the loader thread; albumName is expected to hold a String.
        /// </summary>
        private void LoadAlbumSheet(object albumName)
        {
			Debug.AssertThrow(albumName != null, eErrorCode.NullArgument);

			Album album = AlbumTransaction.Instance.GetAlbum(albumName as String);

			// 앨범 페이지 이미지 로딩을 시작한다.
			slideshow.IsInitializing = true;

            // 앨범에 있는 페이지들을 읽어들인다.
			for (int i = 0; i < album.Pages.Count; ++i)
			{
				// Each page is identified by the album id and its zero-based index.
				AlbumPageInfo pageInfo = new AlbumPageInfo(album.Id, i);

				slideshow.AlbumPageInfos.Add(pageInfo);
				// 앨범 페이지 이미지를 생성한다.
				ImageSource bitmap = DrawingUtil.GetAlbumSheetBitmap(album.Id, i, 80);
                
				// 썸네일 리스트 박스에 아이템을 추가한다.
                this.Dispatcher.Invoke(new Action(delegate()
                {
                    // i is the shared loop variable, so the id uses its value when the dispatcher
                    // runs the delegate. Invoke waits for that, so it still equals the page index.
                    thumbnailList.Items.Add(new PhotoListBoxItem(i.ToString(), InitUtil.CreateImage(bitmap)));
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
			}

            // 이미지 로딩이 끝났다.
			slideshow.IsInitializing = false;
		}

        #region Private Method

        private void StartShow()
        {
            playBtn.Content = Application.Current.Resources["BitmapImage.Pause"] as BitmapImage;
            
            slideshow.AutoAdvance = true;

            Mouse.OverrideCursor = Cursors.None;

            ShowMenu(false);
        }

        private void StopShow()
        {
            playBtn.Content = Application.Current.Resources["BitmapImage.Play"] as BitmapImage;
            
            slideshow.AutoAdvance = false;

            ShowMenu(true);
        }


        /// <summary>
        /// While true, thumbnail selection changes come from the slideshow itself and must not stop
        /// playback.
        /// </summary>
        bool isFocusing = false;
		private Thread loadThread;

        #endregion

        #region events

        /// <summary>
        /// Keeps the thumbnail strip in step with the slide that is showing, without letting
        /// thumbnailList_SelectionChanged treat the change as a user pick.
        /// </summary>
        void slideshow_SlideChanged(int slideIndex)
        {
            // SelectionChanged 이벤트 핸들러에서 StopShow()를 호출하지 않도록 설정한다.
            isFocusing = true;

            thumbnailList.SelectedIndex = slideIndex;

            thumbnailList.ScrollToIndex(thumbnailList.SelectedIndex);

            // 다시 SelectionChanged 이벤트 핸들러에서 StopShow()를 호출하도록 설정한다.
            isFocusing = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            /* 
             * 처음에 활성화된 컨트롤이 키 조작을 받기 위해서는 컨트롤이 화면에 나타났을 때가 아니라 
             * 컨트롤의 로딩이 완료되었을 때 포커스를 줘야 한다. 
             */
            this.Focus();
            
            /* 
             * 처음 화면이 그려지고 나서 슬라이드 쇼를 시작해준다.
             */
            StartShow();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The timer is stopped so a late Tick cannot reach the closed window's app bars.
            if (timer.IsEnabled)
                timer.Stop();

            StopShow();

            // 재설정
            Mouse.OverrideCursor = null;

            thumbnailList.ItemsSource = null;

            base.OnClosed(e);
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // The menus stay open while the pointer is over either app bar.
            if(topAppBar.IsMouseOver || bottomAppBar.IsMouseOver)
                return;

            if (slideshow.AutoAdvance) // 슬라이드 재생 중
            {
                Mouse.OverrideCursor = Cursors.None;

                ShowMenu(false);
            }
        }

        /// <summary>
        /// Any real mouse movement shows the menus and cursor and restarts the three-second hide
        /// timer.
        /// </summary>
        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (topAppBar.IsMouseOver || bottomAppBar.IsMouseOver)
                return;

            // The first event only records a position. A point of exactly (0,0) counts as "not yet
            // set", so it is recorded again.
            if (lastPos.X == 0 && lastPos.Y == 0)
            {
                lastPos = e.GetPosition(this);
                return;
            }
            // WPF can raise mouse moves without the pointer moving, for example when layout
            // changes; those must not reveal the menus.
            if (lastPos == e.GetPosition(this))
                return;
            
                lastPos = e.GetPosition(this);

			if (timer.IsEnabled)
                timer.Stop();
            Mouse.OverrideCursor = null;
            ShowMenu(true);
            // Stopping and starting the timer again makes the hide delay count from the latest
            // move.
            timer.Start();
            
            base.OnPreviewMouseMove(e);
        }
		
		private void ShowMenu(bool isShow)
		{
            topAppBar.IsOpen = isShow;
            bottomAppBar.IsOpen = isShow;

            if (isShow)
                playBtn.Visibility = Visibility.Visible;
            else
                playBtn.Visibility = Visibility.Hidden;
		}

        private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// ESC 키를 눌러서 전체화면 상태를 종료한다.
			if (e.Key == Key.Escape)
			{
                this.Close();
            }
        }
        #endregion

        #region Control event
        private void playBtn_Click(object sender, RoutedEventArgs e)
        {
            if (slideshow.AutoAdvance == true){ // 재생중
                StopShow();
            }
            else // 일시중지중
            {
                StartShow();
            }
        }

        private void closeBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A pick made by the user stops playback and jumps straight to the chosen slide.
        /// </summary>
        private void thumbnailList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isFocusing == true)
            {
                return;
            }

            // 썸네일을 수동으로 선택했을 때는 슬라이드 쇼를 정지한다.
            StopShow();

            // 이미지 이동 효과를 없엔다.
            SlideShow.TransitionType oldTransition = slideshow.Transition;
            // The transition is turned off only while the jump happens, so the chosen image
            // appears at once.
            slideshow.Transition = SlideShow.TransitionType.None;

            // 슬라이드쇼 이미지 교체 (SlideChanged 이벤트 핸들러에서 썸네일의 SelectedIndex를 수정한다.)
            slideshow.CurrentSlideIndex = thumbnailList.SelectedIndex;
            thumbnailList.ScrollToIndex(thumbnailList.SelectedIndex);
            // 이동 효과를 원래대로 돌려놓는다.
            slideshow.Transition = oldTransition;
        }

        private void tranTypeList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 전환 효과
            if (tranTypeList.SelectedItem != null)
            {
                // Only FadeAndBlur, Book and Star are added to the list; Book plays the Slide
                // transition, and unknown keys fall back to FadeAndBlur.
                String itemString = (tranTypeList.SelectedItem as ExtListBoxItem).Key;

                //전환효과 타입 목록
                switch (itemString)
                {
                    case "FadeAndBlur": slideshow.Transition = SlideShow.TransitionType.FadeAndBlur;
                        break;
                    case "HorizontalWipe": slideshow.Transition = SlideShow.TransitionType.HorizontalWipe;
                        break;
                    case "DiagonalWipe": slideshow.Transition = SlideShow.TransitionType.DiagonalWipe;
                        break;
                    case "Book": slideshow.Transition = SlideShow.TransitionType.Slide;
                        break;
                    case "HorizontalBlinds": slideshow.Transition = SlideShow.TransitionType.HorizontalBlinds;
                        break;
                    case "Star": slideshow.Transition = SlideShow.TransitionType.Star;
                        break;
                    case "Rotate": slideshow.Transition = SlideShow.TransitionType.Rotate;
                        break;
                    case "Page": slideshow.Transition = SlideShow.TransitionType.Page;
                        break;
                    default: slideshow.Transition = SlideShow.TransitionType.FadeAndBlur;
                        break;
                }
            }
        }
        #endregion

		#region Fields
        DispatcherTimer timer = new DispatcherTimer();
		#endregion

        private Point lastPos;
    }
}
