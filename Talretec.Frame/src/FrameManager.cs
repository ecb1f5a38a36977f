/*
 * Builds and runs the single main window's layout: a DockPanel whose four edge grids hold tool bar
 * trays, menu, status, title bars and pages, and whose fifth, center grid is a 5x5 grid holding
 * four workspace grids, their splitters, app bars, toasts and a bordered view area. SetMainWindow
 * must be called first; it makes the window borderless and transparent, runs InitWindow to build
 * the layout in a fixed order, and schedules UpdateWindow for the Loaded event. Per-edge docking
 * counters are shared by AddUIElement, AddToolBar and the tray event handler to give each new
 * element the next row or column. The static event handlers turn UI changes into ActorRequests
 * through RequestHandler and then refresh the window with an UpdateRequest built from the stored
 * MainWindowLoader, while ChangeTheme tears the whole layout down and rebuilds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Talretec.Frame.Input;
using Talretec.Frame.Handler;
using Talretec.Frame.Manager;
using Talretec.Frame.UxXmlLoader;
using Talretec.Frame.Utility;
using Talretec.Control;

namespace Talretec.Frame
{		
	/// <summary>
	/// Singleton: the constructor is private, so Instance is the only way to reach the one object,
	/// and the static event handlers below also go through Instance.
	/// </summary>
	public sealed class FrameManager
	{
        private static readonly FrameManager instance = new FrameManager();

        /// <summary>
        /// AddView appends to docs and views together, so index i in GetDoc and GetView refers to
        /// the same AddView call.
        /// </summary>
        private List<Doc> docs = new List<Doc>();
        private List<View> views = new List<View>();
        private ActorMapper actorMapper = new ActorMapper();
        private UpdatorMapper updatorMapper = new UpdatorMapper();

        private FrameManager()
        {
        }
        #region 새로 구현 수정
        /// <summary>
        /// The center grid has five rows and five columns: index 0 and 4 hold the outer workspace
        /// grids, 1 and 3 the splitters, and 2 the view area.
        /// </summary>
        private const int docPanelCount = 5;
        private const int docPanelCenterIndex = 4;
        /// <summary>
        /// Only this row and column index is star-sized in the center grid; all the others are
        /// Auto, so they shrink to their content.
        /// </summary>
        private const int docPanelCenterGridIndex = 2;
        /// <summary>
        /// Splitter thickness in device-independent units, used as Width for the left and right
        /// splitters and as Height for the top and bottom ones.
        /// </summary>
        private const double docPanelGridSpliterWidth = 1;
        private Grid gridLeft;
        private Grid gridRight;
        private Grid gridTop;
        private Grid gridBottom;
        private Grid gridCenter;
        
        /// <summary>
        /// One tray per edge, each placed inside the matching edge grid by InitDockPanelArea.
        /// </summary>
        private Control.ToolBarTray topToolBarTray;
        private Control.ToolBarTray bottomToolBarTray;
        private Control.ToolBarTray leftToolBarTray;
        private Control.ToolBarTray rightToolBarTray;
        
        /// <summary>
        /// Next free row (top, bottom) or column (left, right) in each edge grid; raised each time
        /// an element or a tray's first tool bar is placed, and reset to zero by ClearMainWindow.
        /// </summary>
        private int leftDockingIndex;
        private int rightDockingIndex;
        private int topDockingIndex;
        private int bottomDockingIndex;

        /// <summary>
        /// These grids fill the outer cells of the center grid and are looked up again by
        /// GetWSGridFromDockPanel through their DockType.
        /// </summary>
        private WorkSpaceGrid leftWorkspaceGrid;
        private WorkSpaceGrid rightWorkspaceGrid;
        private WorkSpaceGrid topWorkspaceGrid;
        private WorkSpaceGrid bottomWorkspaceGrid;

        /// <summary>
        /// Hosts the content of the current View in center cell (2,2); it is null before InitWindow
        /// and after ClearMainWindow, and AddView returns false while it is null.
        /// </summary>
        private Border viewBorder;



        /// <summary>
        /// Set through SetViewFactory; AddView calls it without a null check, so the factory must
        /// be set before any view is added.
        /// </summary>
        private ViewFactory viewFactory;

        public static FrameManager Instance
        {
            get { return instance; }
        }
        #endregion
        private Window mainWindow;
        public Window MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }
        public ActorMapper Actors
        {
            get { return actorMapper; }
        }
        public UpdatorMapper Updators
        {
            get { return updatorMapper; }
        }

        #region 새로 구현 초기화
        /// <summary>
        /// All four trays share one handler, which tells them apart by the sender's DockInfo. This
        /// must run before InitDockPanelArea, which adds these tray objects to the edge grids.
        /// </summary>
        private void InitToolBarTray()
        {
            topToolBarTray = new Control.ToolBarTray(Dock.Top);
            bottomToolBarTray = new Control.ToolBarTray(Dock.Bottom);
            leftToolBarTray = new Control.ToolBarTray(Dock.Left);
            rightToolBarTray = new Control.ToolBarTray(Dock.Right);
            topToolBarTray.Background = new SolidColorBrush(Colors.Transparent);
            bottomToolBarTray.Background = new SolidColorBrush(Colors.Transparent);
            leftToolBarTray.Background = new SolidColorBrush(Colors.Transparent);
            rightToolBarTray.Background = new SolidColorBrush(Colors.Transparent);
            topToolBarTray.AddToolbarInTray += new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            bottomToolBarTray.AddToolbarInTray += new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            leftToolBarTray.AddToolbarInTray += new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            rightToolBarTray.AddToolbarInTray += new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
        }
        /// <summary>
        /// Expects mainWindow.Content to be the MainWindowDockPanel created by InitWindow; each
        /// cast here uses that content.
        /// </summary>
        private void InitDockPanelArea()
        {
            gridLeft = new Grid();
            gridRight = new Grid();
            gridTop = new Grid();
            gridBottom = new Grid();
            gridCenter = new Grid();
            gridLeft.Background = new SolidColorBrush(Colors.Transparent);
            gridRight.Background = new SolidColorBrush(Colors.Transparent);
            gridTop.Background = new SolidColorBrush(Colors.Transparent);
            gridBottom.Background = new SolidColorBrush(Colors.Transparent);
            gridCenter.Background = new SolidColorBrush(Colors.Transparent);
            // The top and bottom grids start with one row and the left and right grids with one
            // column; AddUIElement adds the other dimension as a star entry when it finds it
            // empty.
            gridTop.RowDefinitions.Add(new RowDefinition());
            gridBottom.RowDefinitions.Add(new RowDefinition());
            gridLeft.ColumnDefinitions.Add(new ColumnDefinition());
            gridRight.ColumnDefinitions.Add(new ColumnDefinition());
            // Each tray becomes child 0 of its edge grid, and the bottom and right branches of the
            // tray handler renumber children by their index on that basis.
            gridTop.Children.Add(topToolBarTray);
            gridBottom.Children.Add(bottomToolBarTray);
            gridLeft.Children.Add(leftToolBarTray);
            gridRight.Children.Add(rightToolBarTray);
            (mainWindow.Content as DockPanel).Children.Add(gridTop);
            (mainWindow.Content as DockPanel).Children.Add(gridBottom);
            (mainWindow.Content as DockPanel).Children.Add(gridLeft);
            (mainWindow.Content as DockPanel).Children.Add(gridRight);
            (mainWindow.Content as DockPanel).Children.Add(gridCenter);
            // The center grid gets no Dock value, so its attached Dock keeps the WPF default of
            // Left; GetGridFromDockPanel(Dock.Left) still finds gridLeft because gridLeft comes
            // earlier in Children.
            gridLeft.SetValue(DockPanel.DockProperty, Dock.Left);
            gridRight.SetValue(DockPanel.DockProperty, Dock.Right);
            gridTop.SetValue(DockPanel.DockProperty, Dock.Top);
            gridBottom.SetValue(DockPanel.DockProperty, Dock.Bottom);
            // Worked case: i = 2 gets 100* height and width, and i = 0, 1, 3 and 4 get Auto, so
            // the workspaces and splitters take only the room they need and the view cell takes
            // the rest.
            for (int i = 0; i < docPanelCount; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                ColumnDefinition columnDefinition = new ColumnDefinition();
                if (i == docPanelCenterGridIndex)
                {
                    rowDefinition.Height = new GridLength(100, GridUnitType.Star);
                    columnDefinition.Width = new GridLength(100, GridUnitType.Star);
                }
                else
                {
                    rowDefinition.Height = GridLength.Auto;
                    columnDefinition.Width = GridLength.Auto;
                }
                gridCenter.RowDefinitions.Add(rowDefinition);
                gridCenter.ColumnDefinitions.Add(columnDefinition);
            }
            (mainWindow.Content as MainWindowDockPanel).LeftGrid = gridLeft;
            (mainWindow.Content as MainWindowDockPanel).RightGrid = gridRight;
            (mainWindow.Content as MainWindowDockPanel).TopGrid = gridTop;
            (mainWindow.Content as MainWindowDockPanel).BottomGrid = gridBottom;
            (mainWindow.Content as MainWindowDockPanel).CenterGrid = gridCenter;
        }
        /// <summary>
        /// The workspace grids must exist before CreateGridSpliter, which hands each splitter to
        /// its workspace grid.
        /// </summary>
        private void InitWorkspaceGrid()
        {
            CreateWorkspaceGrid();
            CreateGridSpliter();
        }
        /// <summary>
        /// Left and right workspaces span all five rows in columns 0 and 4, while top and bottom
        /// sit only in column 2 at rows 0 and 4, so the side workspaces run the full height.
        /// </summary>
        private void CreateWorkspaceGrid()
        {
            Grid grid = GetCenterGridFromDockPanel();
            leftWorkspaceGrid = new WorkSpaceGrid(Dock.Left);
            rightWorkspaceGrid = new WorkSpaceGrid(Dock.Right);
            topWorkspaceGrid = new WorkSpaceGrid(Dock.Top);
            bottomWorkspaceGrid = new WorkSpaceGrid(Dock.Bottom);
            grid.Children.Add(leftWorkspaceGrid);
            grid.Children.Add(rightWorkspaceGrid);
            grid.Children.Add(topWorkspaceGrid);
            grid.Children.Add(bottomWorkspaceGrid);
            Grid.SetColumn(leftWorkspaceGrid, 0);
            Grid.SetRow(leftWorkspaceGrid, 0);
            Grid.SetRowSpan(leftWorkspaceGrid, 5);
            Grid.SetColumn(rightWorkspaceGrid, 4);
            Grid.SetRow(rightWorkspaceGrid, 0);
            Grid.SetRowSpan(rightWorkspaceGrid, 5);
            Grid.SetColumn(topWorkspaceGrid, 2);
            Grid.SetRow(topWorkspaceGrid, 0);
            Grid.SetColumn(bottomWorkspaceGrid, 2);
            Grid.SetRow(bottomWorkspaceGrid, 4);
        }
        /// <summary>
        /// Each splitter sits in the Auto row or column between a workspace and the center: left in
        /// column 1 and right in column 3, both over all rows; top in row 1 and bottom in row 3,
        /// both over columns 1 to 3. ShowsPreview makes WPF resize only when the drag ends.
        /// </summary>
        private void CreateGridSpliter()
        {
            Grid grid = GetCenterGridFromDockPanel();
            GridSplitter gridSplitterLeft = new GridSplitter();
            GridSplitter gridSplitterRight = new GridSplitter();
            GridSplitter gridSplitterTop = new GridSplitter();
            GridSplitter gridSplitterBottom = new GridSplitter();
            gridSplitterLeft.Background = new SolidColorBrush(Colors.Transparent);
            gridSplitterRight.Background = new SolidColorBrush(Colors.Transparent);
            gridSplitterTop.Background = new SolidColorBrush(Colors.Transparent);
            gridSplitterBottom.Background = new SolidColorBrush(Colors.Transparent);
            gridSplitterLeft.Width = docPanelGridSpliterWidth;
            gridSplitterLeft.ShowsPreview = true;
            gridSplitterLeft.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitterLeft.VerticalAlignment = VerticalAlignment.Stretch;
            grid.Children.Add(gridSplitterLeft);
            Grid.SetColumn(gridSplitterLeft, 1);
            Grid.SetRow(gridSplitterLeft, 0);
            Grid.SetRowSpan(gridSplitterLeft, 5);
            leftWorkspaceGrid.WorkspaceGridSplitter = gridSplitterLeft;
            gridSplitterRight.Width = docPanelGridSpliterWidth;
            gridSplitterRight.ShowsPreview = true;
            gridSplitterRight.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitterRight.VerticalAlignment = VerticalAlignment.Stretch;
            grid.Children.Add(gridSplitterRight);
            Grid.SetColumn(gridSplitterRight, 3);
            Grid.SetRow(gridSplitterRight, 0);
            Grid.SetRowSpan(gridSplitterRight, 5);
            rightWorkspaceGrid.WorkspaceGridSplitter = gridSplitterRight;
            gridSplitterTop.Height = docPanelGridSpliterWidth;
            gridSplitterTop.ShowsPreview = true;
            gridSplitterTop.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitterTop.VerticalAlignment = VerticalAlignment.Stretch;
            grid.Children.Add(gridSplitterTop);
            Grid.SetColumn(gridSplitterTop, 1);
            Grid.SetRow(gridSplitterTop, 1);
            Grid.SetColumnSpan(gridSplitterTop, 3);
            topWorkspaceGrid.WorkspaceGridSplitter = gridSplitterTop;
            gridSplitterBottom.Height = docPanelGridSpliterWidth;
            gridSplitterBottom.ShowsPreview = true;
            gridSplitterBottom.HorizontalAlignment = HorizontalAlignment.Stretch;
            gridSplitterBottom.VerticalAlignment = VerticalAlignment.Stretch;
            grid.Children.Add(gridSplitterBottom);
            Grid.SetColumn(gridSplitterBottom, 1);
            Grid.SetRow(gridSplitterBottom, 3);
            Grid.SetColumnSpan(gridSplitterBottom, 3);
            bottomWorkspaceGrid.WorkspaceGridSplitter = gridSplitterBottom;
        }
        /// <summary>
        /// Replaces the window content with a new MainWindowDockPanel, then builds trays, edge
        /// grids, workspaces and the view border in that order, since each step uses what the
        /// previous one created. ChangeTheme calls ClearMainWindow first, which removes the
        /// Application event handlers this method adds, so they are not subscribed twice.
        /// </summary>
        private void InitWindow()
        {
            mainWindow.Content = new MainWindowDockPanel(MainWindow);
            InitToolBarTray();
            InitDockPanelArea();
            InitWorkspaceGrid();
            InitViewPanel();
            Application.Current.Activated += new EventHandler(Current_Activated);
            Application.Current.Deactivated += new EventHandler(Current_Deactivated);

        }
        // 테마가 바뀔때 처리, 각 메니져 클리어
        private void ClearMainWindow()
        {
            // Removal works with fresh delegates because delegates built from the same instance
            // method on the same object compare equal.
            topToolBarTray.AddToolbarInTray -= new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            bottomToolBarTray.AddToolbarInTray -= new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            leftToolBarTray.AddToolbarInTray -= new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            rightToolBarTray.AddToolbarInTray -= new ToolBarTrayEvent(topToolBarTray_AddToolbarInTray);
            Application.Current.Activated -= new EventHandler(Current_Activated);
            Application.Current.Deactivated -= new EventHandler(Current_Deactivated);
            CommandsManager.Instance.Commands.Clear();
            StringsManager.Instance.Strings.Clear();
            SpecialCommandsManager.Instance.SpecialCommands.Clear();
            CommandImagesManager.Instance.CommandImages.Clear();
            ShortcutsManager.Instance.Shortcuts.Clear();
            // The view content is detached before the border is dropped, so ChangeTheme can place
            // that same element into the new border; a WPF element can have only one parent.
            viewBorder.Child = null;
            viewBorder = null;
            (mainWindow.Content as DockPanel).Children.Clear();
            MainWindow.Content = null;
            // Counters go back to zero because the rebuilt edge grids start empty.
            leftDockingIndex = 0;
            rightDockingIndex = 0;
            topDockingIndex = 0;
            bottomDockingIndex = 0;
        }
        private void InitViewPanel()
        {
            #region VOID BORDERING
            viewBorder = null;
            viewBorder = new Border();
            viewBorder.Margin = new Thickness(0, 0, 0, 0);

            DropShadowEffect g = new DropShadowEffect();
            g.BlurRadius = 5;
            g.Color = (Color)ColorConverter.ConvertFromString("Black");
            g.Direction = 315;
            g.Opacity = 0.6;
            g.ShadowDepth = 10;

            // The border goes in cell (2,2), the only star-sized cell, so the view fills the space
            // left by the workspaces and splitters.
            gridCenter.Children.Add(viewBorder);
            Grid.SetColumn(viewBorder, 2);
            Grid.SetRow(viewBorder, 2);
            #endregion
        }
        /// <summary>
        /// Returns false for a null element or when no DockPanel child has this dock. Worked case:
        /// the first AddMenuBar(Top) finds one row and no columns in gridTop, adds a star column,
        /// appends a row (two in total), puts the bar at row 0 and raises topDockingIndex to 1.
        /// </summary>
        private bool AddUIElement(UIElement element, Dock dock)
        {
            if (element == null)
            {
                return false;
            }
            Grid grid = GetGridFromDockPanel(dock);
            if(grid == null)
            {
                return false;
            }
            if (grid.RowDefinitions.Count == 0)
            {
                RowDefinition newRowDefinition = new RowDefinition();
                grid.RowDefinitions.Add(newRowDefinition);
                grid.RowDefinitions[0].Height = (GridLength)new GridLengthConverter().ConvertFromString("*");
            }
            if (grid.ColumnDefinitions.Count == 0)
            {
                ColumnDefinition newColumnDefinition = new ColumnDefinition();
                grid.ColumnDefinitions.Add(newColumnDefinition);
                grid.ColumnDefinitions[0].Width = (GridLength)new GridLengthConverter().ConvertFromString("*");
            }
            if (dock == Dock.Top)
            {
                RowDefinition rowDefinition = new RowDefinition();
                grid.RowDefinitions.Add(rowDefinition);
                grid.Children.Add(element);
                Grid.SetColumn(element, 0);
                Grid.SetRow(element, topDockingIndex);
                topDockingIndex++;
            }
            else if (dock == Dock.Bottom)
            {
                RowDefinition rowDefinition = new RowDefinition();
                grid.RowDefinitions.Add(rowDefinition);
                grid.Children.Add(element);
                Grid.SetColumn(element, 0);
                Grid.SetRow(element, bottomDockingIndex);
                bottomDockingIndex++;
            }
            else if (dock == Dock.Left)
            {
                ColumnDefinition columnDefinition = new ColumnDefinition();
                grid.ColumnDefinitions.Add(columnDefinition);
                grid.Children.Add(element);
                Grid.SetColumn(element, leftDockingIndex);
                Grid.SetRow(element, 0);
                leftDockingIndex++;
            }
            else if (dock == Dock.Right)
            {
                ColumnDefinition columnDefinition = new ColumnDefinition();
                grid.ColumnDefinitions.Add(columnDefinition);
                grid.Children.Add(element);
                Grid.SetColumn(element, rightDockingIndex);
                Grid.SetRow(element, 0);
                rightDockingIndex++;
            }
            return true;
        }
        #endregion
        // MainWindowLoader 아래부터 싹 다 적용시키는 주체
        private MainWindowLoader windowLoader;
        /// <summary>
        /// A null loader returns false without sending a request; otherwise the result is whatever
        /// RequestHandler returns for the UpdateRequest.
        /// </summary>
        private bool Update(ControlLoader loader)
        {
            if (loader == null)
            {
                return false;
            }
            return RequestHandler.Handle(new UpdateRequest(loader));
        }
        /// <summary>
        /// Together with Current_Activated, this keeps floating windows visible only while the
        /// application is active.
        /// </summary>
        private void Current_Deactivated(object sender, EventArgs e)
        {
            FloatingWindowManager.AllHide();
        }
        private void Current_Activated(object sender, EventArgs e)
        {
            FloatingWindowManager.AllShow();
        }
        // 도구 모음 트레이에 도구모음 넣을때
        private void topToolBarTray_AddToolbarInTray(object sender, EventArgs e)
        {
            // The cast assumes the sender is one of the four trays hooked in InitToolBarTray.
            Dock dock = (sender as Control.ToolBarTray).DockInfo;
            Grid grid = GetGridFromDockPanel(dock);
            if (grid == null)
            {
                return;
            }
            if (dock == Dock.Top)
            {
                // Only the first tool bar in a tray places the tray; later tool bars join the tray
                // without moving it or using another row.
                if (topToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(topToolBarTray, 0);
                    Grid.SetRow(topToolBarTray, topDockingIndex);
                    topDockingIndex++;
                }
            }
            else if (dock == Dock.Bottom)
            {
                if (bottomToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(bottomToolBarTray, 0);
                    Grid.SetRow(bottomToolBarTray, 0);
                    // Worked case: with bottom children [tray, statusBar], the tray goes to row 0
                    // and the status bar to row 1, so the tray is placed above the elements that
                    // were added earlier.
                    for (int i = 0; i < gridBottom.Children.Count; i++)
                    {
                        Grid.SetColumn(gridBottom.Children[i], 0);
                        Grid.SetRow(gridBottom.Children[i], i);
                    }
                    bottomDockingIndex++;
                }
            }
            else if (dock == Dock.Left)
            {
                if (leftToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(leftToolBarTray, leftDockingIndex);
                    Grid.SetRow(leftToolBarTray, 0);
                    leftDockingIndex++;
                }
            }
            else if (dock == Dock.Right)
            {
                if (rightToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(rightToolBarTray, 0);
                    Grid.SetRow(rightToolBarTray, 0);
                    // Same renumbering as the bottom branch but by column, so the right tray goes
                    // to column 0 and the other children shift one column to the right.
                    for (int i = 0; i < gridRight.Children.Count; i++)
                    {
                        Grid.SetColumn(gridRight.Children[i], i);
                        Grid.SetRow(gridRight.Children[i], 0);
                    }
                    rightDockingIndex++;
                }
            }
            return;
        }

        // 그리드 인덱스 가지고 오는 부분
        public Grid GetGridFromDockPanel(Dock dock)
        {
            // Returns the first child whose attached Dock equals the argument; null when the
            // content is not a DockPanel, when nothing matches, or when the match is not a Grid.
            DockPanel panel = mainWindow.Content as DockPanel;
            if (panel == null)
            {
                return null;
            }
            foreach (UIElement child in panel.Children)
            {
                if (DockPanel.GetDock(child) == dock)
                {
                    return (child as Grid);
                }
            }
            return null;
        }
        public WorkSpaceGrid GetWSGridFromDockPanel(Dock dock)
        {
            // Reads gridCenter directly, so InitDockPanelArea must have run; returns null when no
            // workspace grid has this dock.
            foreach (UIElement child in gridCenter.Children)
            {
                if (child is WorkSpaceGrid && (child as WorkSpaceGrid).DockType == dock)
                {
                    return (child as WorkSpaceGrid);
                }
            }
            return null;
        }
        public Grid GetCenterGridFromDockPanel()
        {
            DockPanel panel = mainWindow.Content as DockPanel;
            if (panel == null)
            {
                return null;
            }
            // Relies on the child order set in InitDockPanelArea, where the center grid is the
            // fifth child.
            return panel.Children[4] as Grid;
        }
        public void SetViewFactory(ViewFactory factory)
        {
            viewFactory = factory;
        }
        /// <summary>
        /// WPF accepts AllowsTransparency only with WindowStyle.None and only before the window is
        /// shown, so this must be called before Show.
        /// </summary>
        public void SetMainWindow(Window window)
        {
            MainWindow = window;
            MainWindow.AllowsTransparency = true;
            MainWindow.WindowStyle = WindowStyle.None;
            InitWindow();
            // UpdateWindow needs the loader from SetMainWindowLoader; if none is set by Loaded,
            // Update returns false and nothing is applied.
            MainWindow.Loaded += (object s, RoutedEventArgs e) =>
            {
                UpdateWindow();
            };
        }
        public MainWindowLoader GetMainWindowLoader()
        {
            return windowLoader;
        }
        public void SetMainWindowLoader(MainWindowLoader loader)
        {
            windowLoader = loader;
        }
        // toolbar 추가 부분
        public bool AddToolBar(Control.ToolBar toolBar, Dock dock)
        {
            if (toolBar == null)
            {
                return false;
            }
            Grid grid = GetGridFromDockPanel(dock);
            if (grid == null)
            {
                return false;
            }
            if (dock == Dock.Top)
            {
                topToolBarTray.ToolBars.Add(toolBar);
                if (topToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(topToolBarTray, 0);
                    Grid.SetRow(topToolBarTray, topDockingIndex);
                    topDockingIndex++;
                }
            }
            else if (dock == Dock.Bottom)
            {
                bottomToolBarTray.ToolBars.Add(toolBar);
                if (bottomToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(bottomToolBarTray, 0);
                    Grid.SetRow(bottomToolBarTray, bottomDockingIndex);
                    bottomDockingIndex++;
                }
            }
            else if (dock == Dock.Left)
            {
                leftToolBarTray.ToolBars.Add(toolBar);
                if (leftToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(leftToolBarTray, leftDockingIndex);
                    Grid.SetRow(leftToolBarTray, 0);
                    leftDockingIndex++;
                }
            }
            else if (dock == Dock.Right)
            {
                rightToolBarTray.ToolBars.Add(toolBar);
                if (rightToolBarTray.ToolBars.Count == 1)
                {
                    Grid.SetColumn(rightToolBarTray, rightDockingIndex);
                    Grid.SetRow(rightToolBarTray, 0);
                    rightDockingIndex++;
                }
            }
            return true;
        }
        public bool AddMenuBar(MenuBar menuBar,Dock dock)
        {
            return AddUIElement(menuBar, dock);
        }
        public bool AddStatusBar(StatusBar statusBar,Dock dock)
        {
            return AddUIElement(statusBar, dock);
        }
        public bool AddPages(Pages pages,Dock dock)
        {
            return AddUIElement(pages, dock);
        }
        public bool AddTitleBar(TitleBar titleBar,Dock dock)
        {
            return AddUIElement(titleBar, dock);
        }
        /// <summary>
        /// Alignment comes from appBar.DockType rather than the dock argument. The bar spans all
        /// five rows and columns and is aligned to one edge, so it lies over the workspaces and the
        /// view; ZIndex puts it above its siblings in the center grid and raises the edge grids
        /// among the DockPanel's children.
        /// </summary>
        public bool AddAppBar(AppBar appBar, Dock dock)
        {
            if (appBar == null)
            {
                return false;
            }
            Grid grid = GetCenterGridFromDockPanel();
            Grid.SetRowSpan(appBar, docPanelCount);
            Grid.SetColumnSpan(appBar, docPanelCount);
            grid.Children.Add(appBar);
            if (appBar.DockType == Dock.Top)
            {
                appBar.VerticalAlignment = VerticalAlignment.Top;
            }
            else if (appBar.DockType == Dock.Bottom)
            {
                appBar.VerticalAlignment = VerticalAlignment.Bottom;
            }
            else if (appBar.DockType == Dock.Left)
            {
                appBar.HorizontalAlignment = HorizontalAlignment.Left;
            }
            else if (appBar.DockType == Dock.Right)
            {
                appBar.HorizontalAlignment = HorizontalAlignment.Right;
            }
            Panel.SetZIndex(gridTop, 1);
            Panel.SetZIndex(gridBottom, 1);
            Panel.SetZIndex(gridLeft, 1);
            Panel.SetZIndex(gridRight, 1);
            Panel.SetZIndex(appBar, 2);
            return true;
        }
        /// <summary>
        /// The toast spans every row and columns 1 to 3, so it covers the splitters and the view
        /// but not the left and right workspaces, and sits at ZIndex 2 above the other center
        /// children.
        /// </summary>
        public bool AddToast(Toast toast)
        {
            if (toast == null)
            {
                return false;
            }
            Grid grid = GetCenterGridFromDockPanel();
            Grid.SetRowSpan(toast, docPanelCount);
            Grid.SetColumn(toast, 1);
            Grid.SetColumnSpan(toast, 3);
            grid.Children.Add(toast);
            Panel.SetZIndex(gridTop, 1);
            Panel.SetZIndex(gridBottom, 1);
            Panel.SetZIndex(toast, 2);
            return true;
        }
        /// <summary>
        /// The workspace's DockType is set before the transfer so the receiving grid and later
        /// lookups see the new side; any non-null workspace returns true.
        /// </summary>
        public bool AddWorkspace(WorkSpace workspace, Dock dock)
        {
            if (workspace == null)
            {
                return false;
            }
            workspace.DockType = dock;
            if (dock == Dock.Left)
            {
                leftWorkspaceGrid.TransferWorkSpace(workspace);
            }
            else if (dock == Dock.Right)
            {
                rightWorkspaceGrid.TransferWorkSpace(workspace);
            }
            else if (dock == Dock.Top)
            {
                topWorkspaceGrid.TransferWorkSpace(workspace);
            }
            else if (dock == Dock.Bottom)
            {
                bottomWorkspaceGrid.TransferWorkSpace(workspace);
            }
            return true;
        }
        /// <summary>
        /// A null or empty title leaves the current title unchanged.
        /// </summary>
        public void ChangeTitle(string title)
        {
            if(title != null && title != "")
            {
                MainWindow.Title = title;
            }
        }

        public void ChangeSkinTemp(int index)
        {
            ThemeManager.SetSkin(index);
        }
        // theme가 변경되면 다시 창을 만든다.
        public void ChangeTheme(int index)
        {
            // Order: select the theme, tear down the layout, rebuild it, load window.xml from the
            // theme folder, then put the views back. The path is joined by plain concatenation, so
            // DirectoryPath must end with a separator.
            ThemeManager.SetTheme(index);
            ClearMainWindow();
            InitWindow();
            MainWindowLoader loader = new MainWindowLoader();
            if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + @"window.xml", loader))
            {
                loader.CreateItem(MainWindow);
            }
            // Each pass overwrites Child, so the border ends up showing the content of the last
            // view in the list; with views [a, b] it shows b.
            foreach (var item in views)
            {
                this.viewBorder.Child = item.GetContent();
            }
        }
        /// <summary>
        /// An empty or unconvertible source falls back to WindowFrameBrush and returns false; true
        /// means the converted brush was applied.
        /// </summary>
        public bool ChangeBackgroundSource(string source)
        {
            if (source == null || source == "")
            {
                mainWindow.Background = SystemColors.WindowFrameBrush;
                return false;
            }
            Brush brush = LoaderUtil.ConvertBackgroundSource(source);
            if (brush == null)
            {
                mainWindow.Background = SystemColors.WindowFrameBrush;
                return false;
            }
            else
            {
                mainWindow.Background = brush;
                return true;
            }
        }
        /// <summary>
        /// Same rules as ChangeBackgroundSource but for the center grid; returns false without any
        /// change if the layout has not been built.
        /// </summary>
        public bool ChangeBackgroundFrameSource(string source)
        {
            if (gridCenter == null)
            {
                return false;
            }
            if (source == null || source == "")
            {
                gridCenter.Background = SystemColors.WindowFrameBrush;
                return false;
            }
            Brush brush = LoaderUtil.ConvertBackgroundSource(source);
            if (brush == null)
            {
                gridCenter.Background = SystemColors.WindowFrameBrush;
                return false;
            }
            else
            {
                gridCenter.Background = brush;
                return true;
            }
        }

        #region Controller
        public void MinimizeMainWindow()
        {
            MainWindow.WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Toggles only between Normal and Maximized; a Minimized window is left unchanged. The
        /// margin is 0 when maximized and 10 on the right and bottom when restored.
        /// </summary>
        public void ChangeStateMainWindow()
        {
            WindowState state = MainWindow.WindowState;
            if (state == System.Windows.WindowState.Normal)
            {
                mainWindow.Margin = new Thickness(0);
                MainWindow.WindowState = WindowState.Maximized;
            }
            else if (state == System.Windows.WindowState.Maximized)
            {
                mainWindow.Margin = new Thickness(0, 0, 10, 10);
                MainWindow.WindowState = WindowState.Normal;
            }
        }
        public void CloseMainWindow()
        {
            MainWindow.Close();
        }
        #endregion

        #region Controller2
        /// <summary>
        /// Searches through the stored MainWindowLoader, so SetMainWindowLoader must have been
        /// called first.
        /// </summary>
        public IList FindElementsById(string id)
        {
            List<UIElement> items = new List<UIElement>();
            windowLoader.Find(id, items);
            return items;
        }
        /// <summary>
        /// A successful actor request is followed by a full window update; a failed request skips
        /// the update and returns false.
        /// </summary>
        public bool Run(string command,UIElement element)
        {
            if (RequestHandler.Handle(new ActorRequest(command, element)))
            {
                Instance.UpdateWindow();
                return true;
            }
            return false;
        }
        public bool UpdateWindow()
        {
            return Update(GetMainWindowLoader());
        }
        #endregion

        #region View
        /// <summary>
        /// Uses a margin of 10 on every side.
        /// </summary>
        public bool AddView(string pathName)
        {
            return AddView(pathName, new Thickness(10));
        }
        /// <summary>
        /// Returns false, storing nothing, when the border is missing or the factory returns null
        /// for either the view or the doc. A successful call replaces the border's content with the
        /// new view, while earlier views stay in the list.
        /// </summary>
        public bool AddView(string pathName, Thickness margin)
        {
            if(viewBorder == null)
            {
                return false;
            }
            View v = viewFactory.CreateView("");
            if(v == null)
            {
                return false;
            }
            Doc d = viewFactory.CreateDoc("");
            if(d == null)
            {
                return false;
            }
            this.viewBorder.Margin = margin;
            this.viewBorder.Child = v.GetContent();
            views.Add(v);
            docs.Add(d);
            return true;
        }                     
		#endregion
        // View.doc들고 옴
        public View GetView(int index)
        {
            if(views.Count <= index)
            {
                return null;
            }
            else
            {
                return views[index];
            }
        }
        public Doc GetDoc(int index)
        {
            if(docs.Count <= index)
            {
                return null;
            }
            else
            {
                return docs[index];
            }
        }
        #region Request Static Methods
        // 이벤트 처리
        public static void ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Each command binding whose command is an ActorUICommand runs that actor, and every
            // successful Run updates the whole window, so two bindings mean two updates.
            if (!(sender is RangeBase))
            {
                return;
            }
            foreach (CommandBinding b in (sender as RangeBase).CommandBindings)
            {
                ActorUICommand actor = b.Command as ActorUICommand;
                Instance.Run(actor.Name, actor.Element);
            }
        }
        public static void Clicked(Object sender, RoutedEventArgs e)
        {
            // Acts only when the sender is the framework's own Slider control; any other sender
            // returns at once.
            if (!(sender is Control.Slider))
            {
                return;
            }
            foreach (CommandBinding b in (sender as UIElement).CommandBindings)
            {
                ActorUICommand actor = b.Command as ActorUICommand;
                Instance.Run(actor.Name, actor.Element);
            }
        }

        public static void CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!(sender is Selector))
            {
                return;
            }
            // No actor runs here; the window is updated once per command binding on the selector,
            // so a selector with no bindings causes no update and one with two bindings causes
            // two.
            foreach (CommandBinding b in (sender as Selector).CommandBindings)
            {
                Instance.UpdateWindow();
            }
        }
        public static void SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is Selector))
            {
                return;
            }
            foreach (CommandBinding b in (sender as Selector).CommandBindings)
            {
                ActorUICommand actor = b.Command as ActorUICommand;
                Instance.Run(actor.Name, actor.Element);
            }
        }
        public static void TextChanged(Object sender, TextChangedEventArgs e)
        {
            if (!(sender is TextBoxBase))
            {
                return;
            }
            foreach (CommandBinding b in (sender as TextBoxBase).CommandBindings)
            {
                ActorUICommand actor = b.Command as ActorUICommand;
                Instance.Run(actor.Name, actor.Element);
            }
        }
        public static void CommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The actor comes from the routed command in the event args rather than from the
            // sender's bindings, so exactly one Run happens per execution.
            ActorUICommand actor = e.Command as ActorUICommand;
            Instance.Run(actor.Name, actor.Element);
        }
        #endregion
    }
}
