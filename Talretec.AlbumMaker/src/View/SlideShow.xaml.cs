/*
 * Shows a list of images one at a time through the slideElement transition host, with timed
 * auto-advance and mouse flick navigation. The images come from either AlbumPageInfos or
 * BitmapInfos paths, chosen by SourceType; collection-change handlers keep the slides list of
 * Image objects index-aligned with whichever list changes. Setting CurrentSlideIndex shows that
 * slide, calls LoadSlides, which keeps a window of about five slides on each side decoded through
 * a worker thread and clears images outside it, and then raises SlideChanged. TransitionNext and
 * TransitionPrevious step the index, wrapping at the ends only when AutoReverse is set. Decoding
 * and collection updates are marshalled to the UI thread with synchronous Dispatcher.Invoke calls.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Threading;
using Talretec.AlbumMaker.Service;
using System.Windows.Threading;

namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// SlideShow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class SlideShow : UserControl
    {
        /// <summary>
        /// The Transition setter maps each value to a Transitionals transition; Storyboard has no
        /// case of its own and gets the default FadeAndBlur.
        /// </summary>
        public enum TransitionType
        {
            None,
            HorizontalWipe,
            HorizontalBlinds,
            DiagonalWipe,
            Slide,
            Translate,
            FadeAndBlur,
            Roll,
            Explosion,
            Star,
            Flip,
            Page,
            Rotate,
            Storyboard
        }

        /// <summary>
        /// Gives labels such as "3 / 10".
        /// </summary>
        private const string LABEL_FORMAT = "{0} / {1}";
        /// <summary>
        /// -1 means no slide is shown yet.
        /// </summary>
        private int currentSlideIndex = -1;
        private bool autoAdvance = false;
        private bool autoReverse = false;
        /// <summary>
        /// Created in the constructor with a 4.5 second interval; each tick advances one slide.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Set on mouse down and compared with later positions to detect a horizontal flick.
        /// </summary>
        private Point buttonDownPos;
        private TransitionType transition;
        private bool isSheetClicked = false;
        /// <summary>
        /// Becomes true once the pointer moves more than 20 pixels horizontally after a press, and
        /// stays true until the next press.
        /// </summary>
        private bool isFlicking = false;
        /// <summary>
        /// The one slide-decoding worker; LoadSlides aborts it before starting another.
        /// </summary>
        Thread loadThread = null;

        public delegate void SlideChangeEventHandler(int slideIndex);
        public event SlideChangeEventHandler SlideChanged;

        /// <summary>
        /// Picks which list is counted and decoded; None turns off loading and makes the labels
        /// empty or "0".
        /// </summary>
        public enum ImageSourceType
        {
            None,
            AlbumPage,
            Bitmap
        }
        private ImageSourceType sourceType = ImageSourceType.None;
        /// <summary>
        /// Callers can set the source type but only this control reads it.
        /// </summary>
        public ImageSourceType SourceType { private get { return sourceType; } set { sourceType = value; } }

        private ObservableCollection<AlbumPageInfo> albumPageInfos = new ObservableCollection<AlbumPageInfo>();
        /// <summary>
        /// Changes made through this IList raise CollectionChanged, which keeps slides in step.
        /// </summary>
        public IList<AlbumPageInfo> AlbumPageInfos { get { return albumPageInfos; } }

        private ObservableCollection<string> bitmapInfos = new ObservableCollection<string>();
        public IList<string> BitmapInfos { get { return bitmapInfos; } }

        /// <summary>
        /// Callers set this while adding many pages.
        /// </summary>
        public bool IsInitializing { private get; set; }

        /// <summary>
        /// One Image per entry of the active list, at the same index; only slides inside the loaded
        /// window hold a Source.
        /// </summary>
        private List<Image> slides = new List<Image>();

        /// <summary>
        /// The setter stops the timer, stores the value even when out of range, and only for an
        /// index inside slides shows it, loads the window and raises SlideChanged; the timer
        /// restarts if AutoAdvance is on. E.g. value 3 with 10 slides shows slides[3] and raises
        /// SlideChanged(3).
        /// </summary>
        public int CurrentSlideIndex
        {
            get
            {
                return currentSlideIndex;
            }
            set
            {
                if (timer.IsEnabled)
                    timer.Stop();

                currentSlideIndex = value;

                if (currentSlideIndex >= 0 && currentSlideIndex < slides.Count)
                {
                    // The setter is also called from worker threads, so the content change goes
                    // through the dispatcher and waits for it.
                    this.Dispatcher.Invoke(new Action(
                        delegate
                        {
                            slideElement.Content = slides[currentSlideIndex];
                            // This is the control's own Visibility property, which passes the
                            // value on to slideElement.
                            this.Visibility = Visibility.Visible;
                        }),
                        DispatcherPriority.DataBind);

                    LoadSlides();

                    // 이벤트 핸들러 호출
                    OnSlideChanged(currentSlideIndex);
                }

                if (AutoAdvance)
                    timer.Start();
            }
        }

        /// <summary>
        /// Index 2 of 10 page entries gives "3 / 10"; with no source type it is empty.
        /// </summary>
        public string CurrentIndexLabel
        {
            get
            {
                if (sourceType == ImageSourceType.AlbumPage)
                {
                    return string.Format(LABEL_FORMAT, CurrentSlideIndex + 1, albumPageInfos.Count);
                }
                else if (sourceType == ImageSourceType.Bitmap)
                {
                    return string.Format(LABEL_FORMAT, CurrentSlideIndex + 1, bitmapInfos.Count); 
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Count of the active list as text, or "0" with no source type.
        /// </summary>
        public string TotalPageCount
        {
            get
            {
                if (sourceType == ImageSourceType.AlbumPage)
                {
                    int count = albumPageInfos.Count;                    
                    return count.ToString();
                }
                else if (sourceType == ImageSourceType.Bitmap)
                {
                    int count = bitmapInfos.Count;
                    return count.ToString();
                }
                else
                {
                    return "0";
                }
            }
        }

        /// <summary>
        /// Setting the same value does nothing; any other value installs a new transition instance
        /// on slideElement.
        /// </summary>
        public TransitionType Transition
        {
            get
            {
                return transition;
            }
            set
            {
                if (transition == value)
                    return;

                switch (value)
                {
                    case TransitionType.None:
                        slideElement.Transition = null;
                        break;
                    case TransitionType.HorizontalWipe:
                        slideElement.Transition = new Transitionals.Transitions.HorizontalWipeTransition();
                        break;

                    case TransitionType.Slide:
                        slideElement.Transition = new Transitionals.Transitions.ReverseSlideTransition();
                        break;
                    case TransitionType.HorizontalBlinds:
                        slideElement.Transition = new Transitionals.Transitions.HorizontalBlindsTransition();
                        break;
                    case TransitionType.DiagonalWipe:
                        slideElement.Transition = new Transitionals.Transitions.DiagonalWipeTransition();
                        break;
                    case TransitionType.FadeAndBlur:
                        slideElement.Transition = new Transitionals.Transitions.FadeAndBlurTransition();
                        break;
                    case TransitionType.Explosion:
                        slideElement.Transition = new Transitionals.Transitions.ExplosionTransition();
                        break;
                    case TransitionType.Flip:
                        slideElement.Transition = new Transitionals.Transitions.FlipTransition();
                        break;
                    case TransitionType.Roll:
                        slideElement.Transition = new Transitionals.Transitions.RollTransition();
                        break;
                    case TransitionType.Star:
                        slideElement.Transition = new Transitionals.Transitions.StarTransition();
                        break;
                    case TransitionType.Page:
                        slideElement.Transition = new Transitionals.Transitions.PageTransition();
                        break;
                    case TransitionType.Translate:
                        slideElement.Transition = new Transitionals.Transitions.TranslateTransition();
                        break;
                    case TransitionType.Rotate:
                        slideElement.Transition = new Transitionals.Transitions.RotateTransition();
                        break;
                    default:
                        slideElement.Transition = new Transitionals.Transitions.FadeAndBlurTransition();
                        break;
                }

                transition = value;
            }
        }

        /// <summary>
        /// The timer skips a tick while a transition is still running.
        /// </summary>
        public bool IsTransitioning
        {
            get
            {
                return slideElement.IsTransitioning;
            }
        }

        /// <summary>
        /// When true, moving past the last slide goes to the first and moving before the first goes
        /// to the last; when false the ends stop movement.
        /// </summary>
        public bool AutoReverse
        {
            set
            {
                autoReverse = value;
            }

            private get
            {
                return autoReverse;
            }
        }

        /// <summary>
        /// Starts or stops the timer at once; the CurrentSlideIndex setter also restarts it, so the
        /// interval counts from the last slide change.
        /// </summary>
        public bool AutoAdvance
        {
            get
            {
                return autoAdvance;
            }
            set
            {
                autoAdvance = value;

                if (autoAdvance)
                    timer.Start();
                else
                    timer.Stop();
            }
        }

        private Visibility visibility;
        /// <summary>
        /// Hides the inherited Visibility; through a SlideShow reference it changes only
        /// slideElement, not the control itself.
        /// </summary>
        public new Visibility Visibility { get { return visibility; } set { visibility = value; slideElement.Visibility = visibility; } }

        public SlideShow()
        {
            InitializeComponent();

            // NaN lets the control size itself from its layout.
            this.Width = double.NaN;
            this.Height = double.NaN;

            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(4.5);
            timer.Tick += new EventHandler(timer_Tick);

            albumPageInfos.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(albumPageInfos_CollectionChanged);
            // Both lists write into the same slides list, so only one of them should hold entries
            // at a time.
            bitmapInfos.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(bitmapInfos_CollectionChanged);
        }

        /// <summary>
        /// At the last slide it wraps to 0 only with AutoReverse; otherwise it moves one slide
        /// forward. With 5 slides at index 4 and AutoReverse on, the next slide is 0.
        /// </summary>
        public void TransitionNext()
        {
             if (CurrentSlideIndex +  1 == slides.Count)
             {
                 if (AutoReverse)
                 {
                     CurrentSlideIndex = 0;
                 }
             }
             else
             {
                 // Forward moves use ReverseSlideTransition so the Slide animation runs in the
                 // matching direction; TransitionPrevious swaps in SlideTransition.
                 if (Transition == TransitionType.Slide && !(slideElement.Transition is Transitionals.Transitions.ReverseSlideTransition))
                 {
                     slideElement.Transition = new Transitionals.Transitions.ReverseSlideTransition();
                 }

                 if ((CurrentSlideIndex + 1 <= slides.Count - 1) &&
                    (CurrentSlideIndex + 1 < slides.Count))
                 {
                     // The assignment runs the CurrentSlideIndex setter first, which shows, loads
                     // and raises the event, and then yields the new index for the indexer.
                     slideElement.Content = slides[CurrentSlideIndex = CurrentSlideIndex + 1];
                 }                 
             }
        }

        /// <summary>
        /// At the first slide it wraps to the last only with AutoReverse; with no slides that index
        /// is -1, which the setter stores but does not display.
        /// </summary>
        public void TransitionPrevious()
        {
            if (CurrentSlideIndex == 0)
            {
                if (AutoReverse)
                {
                    CurrentSlideIndex = slides.Count - 1;
                }
            }
            else
            {
                if (Transition == TransitionType.Slide && !(slideElement.Transition is Transitionals.Transitions.SlideTransition))
                    slideElement.Transition = new Transitionals.Transitions.SlideTransition();

                if ((CurrentSlideIndex - 1 >= 0) &&
                   (CurrentSlideIndex - 1 < slides.Count))
                {
                    slideElement.Content = slides[CurrentSlideIndex = CurrentSlideIndex - 1];
                }               
            }
        }        

        /// <summary>
        /// Bounds of the window last chosen by LoadSlideWorker; Reset sets both to 0 so the next
        /// slide change reloads.
        /// </summary>
        int loadedStartIndex, loadedEndIndex;
        /// <summary>
        /// Starts a new worker only when the current index is within 2 of either window edge. With
        /// window 5..15, index 10 keeps the window and index 14 (15 - 14 = 1) reloads around 14.
        /// Near the first slide the start bound is 0, so any move there reloads.
        /// </summary>
        private void LoadSlides()
        {
            if (sourceType == ImageSourceType.None) { return; }

            if ((loadedEndIndex - currentSlideIndex) < 2 ||
                (currentSlideIndex - loadedStartIndex) < 2)
            {
                // 로드 중인 썸네일 로드 작업 종료
                if (loadThread != null && loadThread.IsAlive)
                {
                    loadThread.Abort();
                    loadThread = null;
                }

                // 새로운 작업 시작
                loadThread = new Thread(new ThreadStart(LoadSlideWorker));
                loadThread.IsBackground = true;
                // An exception from Start is swallowed, which leaves the previously loaded window
                // in place.
                try
                {
                    loadThread.Start();
                }
                catch { }
            }
        }

        /// <summary>
        /// Works out the window as current index plus and minus 5, clamped to the active list:
        /// index 2 of 20 pages gives 0..7 and index 18 gives 13..19. It then clears images outside
        /// the window and decodes each one inside it on the UI thread.
        /// </summary>
        private void LoadSlideWorker()
        {
            // The bounds are written before any loading, so LoadSlides compares later index
            // changes against the new window while this worker is still running.
            loadedStartIndex = CurrentSlideIndex - 5;
            loadedEndIndex = CurrentSlideIndex + 5;

            if (loadedStartIndex < 0) { loadedStartIndex = 0; }

            if (sourceType == ImageSourceType.AlbumPage)
            {
                if (loadedEndIndex > albumPageInfos.Count - 1) { loadedEndIndex = albumPageInfos.Count - 1; }
            }
            else if (sourceType == ImageSourceType.Bitmap)
            {
                if (loadedEndIndex > bitmapInfos.Count - 1) { loadedEndIndex = bitmapInfos.Count - 1; }
            }
            else
            {
                return;
            }

            // loadedStartIndex 이전의 모든 슬라이드를 리셋한다.
            for(int index=0; index<loadedStartIndex; index++)
            {
                this.Dispatcher.Invoke(new Action(
                    delegate()
                    {                        
                        // Invoke waits for the callback, so the lambda reads index before the loop
                        // moves it on.
                        slides[index].Source = null;
                    }),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }

            // loadedEndIndex 이후의 모든 슬라이드를 리셋한다.
            int maxIndex = (sourceType == ImageSourceType.AlbumPage) ? albumPageInfos.Count : bitmapInfos.Count;
            // Entries beyond slides.Count are skipped inside the callback, since the two lists can
            // briefly differ in length.
            for (int index = loadedEndIndex + 1; index < maxIndex; index++)
            {
                this.Dispatcher.Invoke(new Action(
                    delegate
                    {
                        if (index < slides.Count) { slides[index].Source = null; }
                    }), 
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }

            // 현재 슬라이드의 앞뒤로 5장씩 로드한다.
            for (int index = loadedStartIndex; index <= loadedEndIndex; index++)
            {
                // Page entries are read on this thread, but the bitmap itself is drawn on the UI
                // thread.
                if (sourceType == ImageSourceType.AlbumPage)
                {
                    if (index < albumPageInfos.Count)
                    {
                        AlbumPageInfo info = albumPageInfos[index];

                        // Source 를 UI thread가 아닌 작업 스레드에서 생성하면 "다른 스레드에 속해 있으므로 해당 액세서를 사용할 수 없습니다."
                        // 오류가 발생한다. UI thread에서 세터 함수를 호출하도록 하였다.
                        this.Dispatcher.Invoke(new Action(() => 
                        {
                            // A null result leaves the slide's current Source unchanged.
                            var res = DrawingUtil.GetAlbumSheetBitmap(info.AlbumId, info.PageIndex);
                            if (res != null)
                            {
                                if (index < slides.Count)
                                {
                                    slides[index].BeginInit();//초기화 시작
                                    slides[index].Source = DrawingUtil.GetAlbumSheetBitmap(info.AlbumId, info.PageIndex);  //EndInit() 할때 , 로딩한다. 
                                    slides[index].EndInit();//초기화 종료
                                    slides[index].Source.Freeze();  //변경 불가능하게 Freeze 을 하여 놓음으로써 청소부로 빨리 가게 해준다.(이미지들을 추가시켜 가면서 테스트 해보면 금방느낌이 온다.)
                                }
                            }
                        }),
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    }
                }
                else if (sourceType == ImageSourceType.Bitmap)
                {
                    // The bounds check on bitmapInfos happens inside the UI callback, so a path
                    // removed meanwhile is not read.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        if (index < bitmapInfos.Count)
                        {
                            string path = bitmapInfos[index];
                            if (index < slides.Count)
                            {
                                slides[index].BeginInit();
                                slides[index].Source = DrawingUtil.GetBitmapImage(path);
                                slides[index].EndInit();
                                slides[index].Source.Freeze();
                            }
                        }
                    }),
                    System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            }
        }

        /// <summary>
        /// Mirrors page-list changes into slides on the UI thread and waits, so callers adding
        /// pages see the new Image at once. Add appends an empty Image, Remove drops the one at the
        /// old index, Replace redraws one slide, and Reset clears the shown content and rebuilds
        /// one empty Image per remaining entry.
        /// </summary>
        private void albumPageInfos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(
                delegate
                {
                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    {
                        // 리스트에 아이템이 추가되면 빈 리스트 아이템을 추가한다.
                        slides.Add(new Image());
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                    {
                        slides.RemoveAt(e.OldStartingIndex);                        
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
                    {
                        // Uses the old entry's album id and page index; AlbumEditPage replaces an
                        // entry with one holding the same values.
                        AlbumPageInfo info = e.OldItems[0] as AlbumPageInfo;
                        slides[e.OldStartingIndex].Source = DrawingUtil.GetAlbumSheetBitmap(info.AlbumId, info.PageIndex);
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                    {
                        // Zeroed bounds make the next CurrentSlideIndex change reload the window.
                        loadedStartIndex = 0;
                        loadedEndIndex = 0;
                        this.slideElement.Content = null;
                        slides.Clear();

                        for (int i = 0; i < albumPageInfos.Count; i++)
                        {
                            slides.Add(new Image());
                        }
                    }
                }),
                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Same mirroring as for pages, except Replace decodes the new path at once.
        /// </summary>
        private void bitmapInfos_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(
                delegate
                {
                    if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
                    {
                        // 리스트에 아이템이 추가되면 빈 리스트 아이템을 추가한다.
                        slides.Add(new Image());
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                    {
                        slides.RemoveAt(e.OldStartingIndex);
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Replace)
                    {
                        string path = e.NewItems[0] as string;                        
                        slides[e.OldStartingIndex].Source = DrawingUtil.GetBitmapImage(path);
                    }
                    else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
                    {
                        loadedStartIndex = 0;
                        loadedEndIndex = 0;
                        this.slideElement.Content = null;
                        slides.Clear();

                        for (int i = 0; i < bitmapInfos.Count; i++)
                        {
                            slides.Add(new Image());
                        }
                    }
                }),
                System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// AlbumEditPage handles this to update its page number and total label.
        /// </summary>
        private void OnSlideChanged(int slideIndex)
        {
            if (SlideChanged != null) { SlideChanged(slideIndex); }
        }

        /// <summary>
        /// A tick at the last slide without AutoReverse changes nothing, so auto-advance stops
        /// there.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (!IsTransitioning)
            {
                TransitionNext();
            }
        }

        /// <summary>
        /// Capturing the mouse makes MouseUp arrive even if the pointer leaves the control.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isFlicking = false;
            isSheetClicked = true;

            buttonDownPos = e.GetPosition(this);

            this.Cursor = Cursors.ScrollWE;
            this.CaptureMouse();
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            double margin = Math.Abs(buttonDownPos.X - e.GetPosition(this).X);
            if (margin > 20) { isFlicking = true; }
        }

        /// <summary>
        /// A press without a flick toggles the app bars: it closes any that are open, otherwise it
        /// opens them. A flick to the left, e.g. down at x=300 and up at x=200, moves to the next
        /// slide; a flick to the right moves to the previous one.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!isFlicking)
            {
                if (AlbumMakerView.Instance.ExistsOpenedAppBar()) { AlbumMakerView.Instance.CloseAllAppBar(); }
                else { AlbumMakerView.Instance.SwitchAppBarState(true); }                
            }

            if (isFlicking && isSheetClicked)
            {
                bool oldAutoAdvance = this.AutoAdvance;
                // Turning AutoAdvance off stops the timer so no tick fires during the step;
                // restoring it restarts the timer.
                this.AutoAdvance = false;

                var oldTransition = slideElement.Transition;
                Point upPoint = e.GetPosition(this);

                if (buttonDownPos.X > upPoint.X)
                {
                    slideElement.Transition = new Transitionals.Transitions.ReverseSlideTransition();
                    TransitionNext();
                }
                else
                {
                    slideElement.Transition = new Transitionals.Transitions.SlideTransition();
                    TransitionPrevious();
                }

                // Only slideElement's transition was swapped, so the Transition property and its
                // field stay unchanged throughout.
                slideElement.Transition = oldTransition;
                this.AutoAdvance = oldAutoAdvance;
            }

            isSheetClicked = false;
            this.Cursor = Cursors.Arrow;

            this.ReleaseMouseCapture();
            // Marking the event handled keeps it from bubbling to parent elements.
            e.Handled = true;
        }
    }
}
