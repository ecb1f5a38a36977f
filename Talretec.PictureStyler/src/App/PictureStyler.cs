/*
 * Starts the application as a single instance, builds the main window from a layout file and
 * routes window, mouse and list events into actors and actions that add, select, decorate and
 * remove documents. Main checks the arguments and hands control to an already running copy if
 * there is one. Otherwise it records the link mode and path, sizes the window from saved setup
 * values and binds the thumbnail, sticker and border lists to their view-model collections.
 * Handlers share static state: isTap, ButtonDownPos and WindowDefaultPos tell a click from a
 * window move across MouseDown, MouseMove and MouseUp. IsThumbnailViewAction lets
 * CheckThumbnailView change the list selection without running the select action again.
 */
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.Control;
using Talretec.DataLogic.Undo;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.Util;
using Talretec.PictureStyler.View;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Talretec.Util;
using Talretec.Type;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Debug = Talretec.Type.Debug;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using ListBox = System.Windows.Controls.ListBox;

namespace Talretec.PictureStyler.App
{
    internal sealed class PictureStyler : Application
    {
        //SetForegroundWindow function
        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Holds the first command-line argument with every slash removed, so "/hshow" becomes
        /// "hshow". It stays null when the app starts without arguments, which turns on file
        /// dropping and the saved window position.
        /// </summary>
        public static string LinkModeName
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the second command-line argument with its double quotes stripped, so "\"x.jpg\""
        /// becomes x.jpg.
        /// </summary>
        public static string LinkFilePath
        {
            get;
            private set;
        }
        /// Mouse Down Position 으로 Window 의 이동, Drag Drop 을 구별
        private static bool isTap = false;
        /// <summary>
        /// Pointer position relative to the main window at the last mouse down; MouseMove measures
        /// the drag distance from here to decide whether the press is still a tap.
        /// </summary>
        private static Point ButtonDownPos {
            get;
            set;
        }

        /// <summary>
        /// Window Left/Top at the last mouse down. MouseUp compares the window against it, so a
        /// press that ended up moving the window does not toggle the app bars.
        /// </summary>
        private static Point WindowDefaultPos {
            get;
            set;
        }

        /// <summary>
        /// Cached in mainWindow_Loaded; thumbnailGrid_MouseUp uses it to measure where the
        /// thumbnail items end.
        /// </summary>
        static PhotoListBox thumbnailList;

        public static bool ActorLock
        {
            get
            {
                return actorLock;
            }
            set
            {
                actorLock = value;
            }
        }
        private static bool actorLock = false;

        /// <summary>
        /// Reads the first view registered with FrameManager and casts it to ViewAdaptor. The
        /// result is dereferenced directly, so this needs AddView in Main to have run with the
        /// ViewFactory installed.
        /// </summary>
        public static ViewHolder ViewHolder
        {
            get
            {
                return ((FrameManager.Instance.GetView(0) as ViewAdaptor).ViewHolder);
            }
        }


        /// <summary>
        /// Looks the list up by element id on every access and takes the first match, so the loaded
        /// layout must contain an element with the id ThumbnailList.
        /// </summary>
        public static PhotoListBox ThumbnailView
        {
            get
            {
                IList views = FrameManager.Instance.FindElementsById("ThumbnailList");
                PhotoListBox isv = views[0] as PhotoListBox;

                return isv;
            }
        }

        /// <summary>
        /// Cleared only for the programmatic selection in CheckThumbnailView, which makes
        /// ThumbnailView_SelectionChanged return early for that change.
        /// </summary>
        private static bool IsThumbnailViewAction
        {
            get
            {
                return isThumbnailViewAction;
            }
            set
            {
                isThumbnailViewAction = value;
            }
        }
        /// IsThumbnailViewAction = true 시 ThumbnailView_SelectionChanged로 SelectDocAction() 호출
        private static bool isThumbnailViewAction = true;

        /// <summary>
        /// Resolved by id on each access, like ThumbnailView; Main binds it to the sticker
        /// collection.
        /// </summary>
        public static ListBox StickerView
        {
            get
            {
                IList views = FrameManager.Instance.FindElementsById("StickerList");
                ListBox lb = views[0] as ListBox;

                return lb;
            }
        }

        public static ListBox BorderView
        {
            get
            {
                IList views = FrameManager.Instance.FindElementsById("BorderList");
                ListBox lb = views[0] as ListBox;

                return lb;
            }
        }

        /// <summary>
        /// Null while no ViewHolder exists, otherwise the holder's current view model; the sticker
        /// and border handlers check it before use.
        /// </summary>
        public static Service.ViewModel CurViewModel
        {
            get
            {
                if (null == ViewHolder)
                {
                    return null;
                }
                return (ViewHolder.ViewModel);
            }
        }

        /// <summary>
        /// WPF needs an STA thread. The only accepted argument counts are zero and two (mode and
        /// file path); any other count shows a message and returns before a window is created.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            isTap = false;
            // 인자 체크
            if (0 != args.Length && 2 != args.Length)
            {
                MessageBox.Show("Invalid arguments. Application will be closed.", "Executable arguments exception");
                return;
            }

            //프로세스 동작 여부 체크
            Process[] pPaintDotNet = Process.GetProcessesByName("PictureStyler");
            // If several processes share this name, the loop keeps the last one whose Id differs
            // from this process. That one is raised and this instance returns without starting.
            Process pTarget = null;

            if (pPaintDotNet != null && pPaintDotNet.Length > 0)
            {
                Process pThis = Process.GetCurrentProcess();

                for (int iCnt = 0; iCnt < pPaintDotNet.Length; iCnt++)
                {
                    if (pPaintDotNet[iCnt].Id != pThis.Id)
                    {
                        pTarget = pPaintDotNet[iCnt];
                    }
                }
            }

            if (pTarget != null)
            {
                SetForegroundWindow(pTarget.MainWindowHandle);
                return;
            }

            // 인자 설정 
            if (0 != args.Length)
            {
                LinkModeName = args[0].Replace("/", "");
                LinkFilePath = args[1].Replace("\"", "");
            }

            Application app = new PictureStyler();

            Debug.AssertThrow(null != app, eErrorCode.InstanceIsNull);

            // Closing the main window ends the application, whatever other windows are open.
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            app.Resources.Source = new Uri("Resources/PictureStyler.xaml", UriKind.Relative);

            // The window comes from the theme's layout directory; SetPictureStylerResource then
            // adds every string resource to the application by key.
            Window mainWindow = Loader.Load(ThemeManager.Current.UxXml.DirectoryPath + "window.xml");
            SetPictureStylerResource(app);

            mainWindow.Title = StringsManager.Instance.GetResourceString("IDS_ApplicationName");
            mainWindow.SnapsToDevicePixels = true;

            mainWindow.Loaded += new RoutedEventHandler(mainWindow_Loaded);
            mainWindow.StateChanged += new EventHandler(mainWindow_StateChanged);
            mainWindow.Closing += new System.ComponentModel.CancelEventHandler(mainWindow_Closing);

            //이전에 닫을때 size 가 저장된 크기보다 까려져 있으면 저장되어 있는 size 로 
            if (SystemParameters.PrimaryScreenWidth > SetupManager.Instance.LastWindowSize.Width) 
                mainWindow.Width = SetupManager.Instance.LastWindowSize.Width;
            else 
                mainWindow.Width = SystemParameters.PrimaryScreenWidth - 50;

            // Uses the same rule as the width: the saved height is used while it is smaller than
            // the screen height, otherwise the screen height less 50. For example, a saved 1200 on
            // a 1080 screen gives 1030.
            if (SystemParameters.PrimaryScreenHeight > SetupManager.Instance.LastWindowSize.Height) 
                mainWindow.Height = SetupManager.Instance.LastWindowSize.Height;
            else 
                mainWindow.Height = SystemParameters.PrimaryScreenHeight - 50;

            // WPF keeps the window at least 1024 by 768 even when the saved or screen-derived size
            // is smaller.
            mainWindow.MinWidth = 1024;
            mainWindow.MinHeight = 768;

            // Without a link mode the window accepts dropped files and reopens at the saved
            // position. Any link mode centers it instead, and every mode other than hshow also
            // makes thumbnails non-removable.
            if (StringUtil.IsNullOrEmpty(LinkModeName))
            {
                mainWindow.AllowDrop = true;
                mainWindow.DragOver += new DragEventHandler(mainWindow_DragOver);
                mainWindow.Drop += new DragEventHandler(mainWindow_Drop);

                mainWindow.WindowStartupLocation = WindowStartupLocation.Manual;
                mainWindow.Left = SetupManager.Instance.LastWindowPosition.X;
                mainWindow.Top = SetupManager.Instance.LastWindowPosition.Y;
            }
            else
            {
                if ("hshow".Equals(LinkModeName))
                {
                    mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                else
                {
                    ThumbnailView.IsRemovableItem = false;
                    mainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
            }

            // These three handlers share isTap and the recorded positions to tell a tap from a
            // window drag.
            mainWindow.MouseDown += new MouseButtonEventHandler(mainWindow_MouseDown);
            mainWindow.MouseMove += new MouseEventHandler(mainWindow_MouseMove);
            mainWindow.MouseUp += new MouseButtonEventHandler(mainWindow_MouseUp);

            //Init
            FrameManager.Instance.SetViewFactory(ViewFactory.Create());
            // The factory must be set before AddView, and ViewHolder later reads view 0 back, so
            // this has to come before any handler that uses ViewHolder.
            FrameManager.Instance.AddView("PictureStyler");

            ThumbnailView.ItemsSource = ViewModels.Instance.Collection;
            ThumbnailView.SelectionChanged += new SelectionChangedEventHandler(ThumbnailView_SelectionChanged);

            StickerView.ItemsSource = StickerViewModels.Instance.Collection;
            StickerView.SelectionChanged += new SelectionChangedEventHandler(StickerView_SelectionChanged);

            BorderView.ItemsSource = BorderViewModels.Instance.Collection;
            BorderView.SelectionChanged += new SelectionChangedEventHandler(BorderView_SelectionChanged);

            // The Delete command passes its parameter on to RemoveDocActor.
            mainWindow.CommandBindings.Add(new CommandBinding(ApplicationCommands.Delete, RemoveDoc));

            // Blocks until the application shuts down.
            app.Run(mainWindow); 
        }

        /// <summary>
        /// Runs once the layout is live. It caches the thumbnail list, hooks the grid's mouse up
        /// and restores the saved maximized state. In pe mode it then opens every path from the
        /// link data with a single AddDocActor.
        /// </summary>
        private static void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            IList views = FrameManager.Instance.FindElementsById("ThumbnailGrid");
            Grid thumbnailGrid = views[0] as Grid;

            thumbnailGrid.MouseUp += new MouseButtonEventHandler(thumbnailGrid_MouseUp);

            views = FrameManager.Instance.FindElementsById("ThumbnailList");
            thumbnailList = views[0] as PhotoListBox;

            if (SetupManager.Instance.IsMaximized)
            {
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
            }

            if ("pe".Equals(LinkModeName))
            {
                // The null-conditional gives null when there is no link data, so neither null nor
                // an empty array starts the actor.
                string[] paths = DocumentInfo.GetLinkData()?.Values.ToArray();
                if (null != paths && 0 < paths.Length)
                {
                    Frame.Actor actor = AddDocActor.Create(paths);
                    actor.Run(null);
                }
            }
        }

        /// <summary>
        /// Toggles the app bars only for releases below the last thumbnail. The item area height is
        /// count × (item height + top margin + bottom margin); for example, 3 items of 100 with
        /// margins 5 and 5 give 330, so Y 400 toggles and Y 200 does not. The event is always
        /// marked handled, so the window's own MouseUp handler does not see it.
        /// </summary>
        private static void thumbnailGrid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Point MouseUpPoint = e.GetPosition(thumbnailList);

            double height = thumbnailList.Items.Count * thumbnailList.ItemHeight + (thumbnailList.Items.Count * ( thumbnailList.ItemMargin.Top + thumbnailList.ItemMargin.Bottom ));   // height of desired area 
            if (height < MouseUpPoint.Y)
            {
                ViewHolder.ToggleAllAppBars();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Saves RestoreBounds instead of the live bounds, so a maximized window stores its normal
        /// size and position. The maximized flag is stored separately and applied again in
        /// mainWindow_Loaded.
        /// </summary>
        private static void mainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetupManager.Instance.LastWindowPosition = new Point(Application.Current.MainWindow.RestoreBounds.Left, Application.Current.MainWindow.RestoreBounds.Top);
            SetupManager.Instance.LastWindowSize = new Size(Application.Current.MainWindow.RestoreBounds.Width, Application.Current.MainWindow.RestoreBounds.Height);
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
            {
                SetupManager.Instance.IsMaximized = true;
            }
            else
            {
                SetupManager.Instance.IsMaximized = false;
            }
        }

        private static void mainWindow_StateChanged(object sender, System.EventArgs e)
        {
            new UpdateWindowStateButton().Update(null);
        }

        /// <summary>
        /// Allows the drag only if every file has one of the listed extensions, compared in lower
        /// case. For example, a.JPG passes, but one a.txt rejects the whole drop. Data that is not
        /// a file drop leaves isValid true and shows the Link effect.
        /// </summary>
        private static void mainWindow_DragOver(object sender, DragEventArgs e)
        {
            string[] imageExts = { ".png", ".gif", ".bmp", ".jpeg", ".jpg", ".tiff"};
            bool isValid = true;

            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] fileNames = e.Data.GetData(DataFormats.FileDrop, true) as string[];
                foreach (string fileName in fileNames)
                {
                    if (!imageExts.Contains(Path.GetExtension(fileName).ToLower()))
                    {
                        isValid = false;
                        break;
                    }
                }
            }
            if (!isValid)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            e.Effects = DragDropEffects.Link;
        }

        /// <summary>
        /// Copies the file drop list into an array and passes all paths to one AddDocActor; data
        /// without a file list is ignored.
        /// </summary>
        private static void mainWindow_Drop(object sender, DragEventArgs e)
        {
            DataObject dataObject = e.Data as DataObject;
            if (null != dataObject && dataObject.ContainsFileDropList())
            {
                string[] paths = new string[dataObject.GetFileDropList().Count];
                for (int i = 0; i < dataObject.GetFileDropList().Count; i++)
                {
                    paths[i] = dataObject.GetFileDropList()[i];
                }

                AddDocActor actor = AddDocActor.Create(paths);

                actor.Run(null);
            }
        }

        /// <summary>
        /// Acts only when exactly one item was added to the selection. It maps the item to its
        /// index, runs SelectDocAction and, on success, shows the now current view model. A failed
        /// action leaves the holder unchanged, and pure deselections do nothing.
        /// </summary>
        private static void ThumbnailView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null == ViewHolder)
            {
                return;
            }

            if (false == IsThumbnailViewAction)
            {
                return;
            }

            if (1 == e.AddedItems.Count)
            {
                int index = ViewModels.Instance.Collection.IndexOf(e.AddedItems[0] as Service.ViewModel);
                if (-1 != index)
                {
                    SelectDocAction sda = SelectDocAction.Create(index);
                    if (false == ActionManager.Instance.Excute(sda))
                    {
                        return;
                    }
                    ViewHolder.ViewModel = ViewModels.Instance.Current;

                    FrameManager.Instance.UpdateWindow();
                }
            }
        }

        /// <summary>
        /// Syncs the list selection to ViewModels.Current after the current document changed
        /// elsewhere. The flag is off during the assignment, so the resulting SelectionChanged does
        /// not run SelectDocAction again.
        /// </summary>
        public static void CheckThumbnailView()
        {
            PictureStyler.IsThumbnailViewAction = false;
            PictureStyler.ThumbnailView.SelectedItem = ViewModels.Instance.Current;
            PictureStyler.IsThumbnailViewAction = true;
        }
        
        /// <summary>
        /// Places the chosen sticker at its own size, centred on the visible layer area. Both the
        /// center and the size are converted from render to logical units. Nothing happens if the
        /// sticker file no longer exists.
        /// </summary>
        private static void StickerView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null == ViewHolder)
            {
                return;
            }

            if (null == CurViewModel)
            {
                return;
            }

            if (1 == e.AddedItems.Count)
            {
                int index = StickerViewModels.Instance.Collection.IndexOf(e.AddedItems[0] as StickerViewModel);
                if (-1 != index)
                {
                    if (false == PathUtil.ExistsFile(StickerViewModels.Instance.Collection[index].PathName))
                    {
                        return;
                    }

                    Talretec.Type.Size size = StickerViewModels.Instance.Collection[index].Size;

					PointF point = ViewHolder.LayerViewScreenCenter;

					Transformation transformation = Transformation.Create(Talretec.Type.Rect.CreateFromCenter(Talretec.Type.Point.Create(CurViewModel.RenderToLogical(point.X), 
					                                                                                         CurViewModel.RenderToLogical(point.Y)), 
					                                                                             CurViewModel.RenderToLogical(size.CX), 
					                                                                             CurViewModel.RenderToLogical(size.CY)), 
					                                                      Degree.Create(0));

                    // Begin opens an undo group seeded with the form selector, and End closes it
                    // after the add, so the two calls must stay paired around the action.
                    CurViewModel.UndoManager.Begin(Talretec.ViewModel.Drawing.FormSelectorUndoItem.Create(CurViewModel.LayerViewModel.FormsViewModel.FormSelector));
                    AddStickerAction asa = AddStickerAction.Create(CurViewModel, StickerViewModels.Instance.Collection[index].PathName, transformation);
                    ActionManager.Instance.Excute(asa);
                    CurViewModel.UndoManager.End();

                    FrameManager.Instance.UpdateWindow();
                }
            }
        }

        /// <summary>
        /// Applies the chosen border image and mask to the current layer through
        /// BorderEffectEditActor. The existence check is made on the thumbnail file, not on the
        /// border or mask files.
        /// </summary>
        private static void BorderView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null == ViewHolder)
            {
                return;
            }

            if (null == CurViewModel)
            {
                return;
            }

            if (1 == e.AddedItems.Count)
            {
                int index = BorderViewModels.Instance.Collection.IndexOf(e.AddedItems[0] as BorderViewModel);
                if (-1 != index)
                {
                    if (false == PathUtil.ExistsFile(BorderViewModels.Instance.Collection[index].ThumbPathName))
                    {
                        return;
                    }

                    Frame.Actor actor = BorderEffectEditActor.Create(BorderEffect.Create(BorderViewModels.Instance.Collection[index].BorderPathName, BorderViewModels.Instance.Collection[index].MaskPathName));
                    actor.Run(null) ;

                    FrameManager.Instance.UpdateWindow();
                }
            }
        }

        private static void RemoveDoc(object sender, ExecutedRoutedEventArgs e)
        {
            RemoveDocActor.Create().Run(e.Parameter);
        }

        private static void SetPictureStylerResource(Application app)
        {
            foreach (KeyValuePair<string, Frame.UxXmlLoader.StringLoader> pair in StringsManager.Instance.Strings)
            {
                app.Resources.Add(pair.Key, pair.Value.Value) ;
            }
        }

        /// <summary>
        /// Any press starts as a tap; MouseMove may clear it.
        /// </summary>
        private static void mainWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isTap = true;
            ButtonDownPos = e.GetPosition(FrameManager.Instance.MainWindow);
            WindowDefaultPos = new Point ( FrameManager.Instance.MainWindow.Left, FrameManager.Instance.MainWindow.Top );
        }

        /// <summary>
        /// With a button held, a move of at least the system minimum drag distance on either axis
        /// from the press point ends the tap. For example, with a threshold of 4, a 3-pixel wobble
        /// stays a tap.
        /// </summary>
        private static void mainWindow_MouseMove(object sender, MouseEventArgs e)
        {
            if ( e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed )
            {
                Point MouseMovePos = e.GetPosition(FrameManager.Instance.MainWindow);
                SizeF Movement = SizeF.Create( (float)(MouseMovePos.X - ButtonDownPos.X), (float)(MouseMovePos.Y - ButtonDownPos.Y) );

                // Mouse Drop 시 아주 미세하게 이동되는 것에 대한 offset
                if ( MathUtil.Abs(Movement.CX) >= SystemParameters.MinimumHorizontalDragDistance ||
                    MathUtil.Abs(Movement.CY) >= SystemParameters.MinimumVerticalDragDistance  )
                    isTap = false;
            }
        }

        /// <summary>
        /// Toggles the app bars only if the press stayed a tap and the window is still at the
        /// Left/Top recorded at mouse down. isTap is reset afterwards in every case.
        /// </summary>
        private static void mainWindow_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Window window = FrameManager.Instance.MainWindow;
            if ( isTap )
            {
                if ( window.Left == WindowDefaultPos.X)
                    if ( window.Top == WindowDefaultPos.Y)                    
                    {
                        ViewHolder.ToggleAllAppBars();
                    }                    
            }
            isTap = false;
        }

        public PictureStyler()
        {
        }
    }
}
