using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shell;
using Talretec.Control.Extensions;
using Talretec.Control.Utility;

namespace Talretec.Control
{
    /// <summary>
    /// Hides the program's floating tool windows while the program is inactive and shows them
    /// again when it comes back. A floating window is an owned window with the ToolWindow style.
    /// </summary>
    public static class FloatingWindowManager
    {
        private static readonly List<Window> hiddenWindows = new List<Window>();

        public static void AllHide()
        {
            if (Application.Current == null)
            {
                return;
            }

            foreach (Window window in Application.Current.Windows)
            {
                if (window.Owner != null && window.WindowStyle == WindowStyle.ToolWindow && window.IsVisible)
                {
                    window.Hide();
                    hiddenWindows.Add(window);
                }
            }
        }

        public static void AllShow()
        {
            foreach (Window window in hiddenWindows)
            {
                window.Show();
            }

            hiddenWindows.Clear();
        }
    }

    /// <summary>
    /// The root content of the frame's borderless main window. The frame adds its edge grids and
    /// center grid as children; this panel gives the window its resize borders.
    /// </summary>
    public class MainWindowDockPanel : DockPanel
    {
        public MainWindowDockPanel(Window window)
        {
            // WindowStyle.None leaves the window without a frame, so the chrome supplies the resize
            // borders; the caption (dragging) is the title bar's job.
            WindowChrome.SetWindowChrome(window, new WindowChrome
            {
                CaptionHeight = 0,
                ResizeBorderThickness = new Thickness(5),
                GlassFrameThickness = new Thickness(0),
                CornerRadius = new CornerRadius(0),
                UseAeroCaptionButtons = false
            });
        }

        public Grid LeftGrid { get; set; }
        public Grid RightGrid { get; set; }
        public Grid TopGrid { get; set; }
        public Grid BottomGrid { get; set; }
        public Grid CenterGrid { get; set; }
    }

    public delegate void ToolBarTrayEvent(object sender, EventArgs e);

    /// <summary>
    /// The toolbar tray of one window edge; vertical on the left and right edges.
    /// </summary>
    public class ToolBarTray : System.Windows.Controls.ToolBarTray
    {
        private readonly Dock dockInfo;

        public ToolBarTray(Dock dock)
        {
            dockInfo = dock;
            Orientation = (dock == Dock.Left || dock == Dock.Right) ? Orientation.Vertical : Orientation.Horizontal;
        }

        public Dock DockInfo
        {
            get { return dockInfo; }
        }

#pragma warning disable 67
        /// <summary>
        /// Raised when a user docks a floating toolbar into the tray. Toolbars here do not float,
        /// and the frame places the toolbars it adds itself, so it is not raised for those.
        /// </summary>
        public event ToolBarTrayEvent AddToolbarInTray;
#pragma warning restore 67
    }

    public class ToolBar : System.Windows.Controls.ToolBar
    {
    }

    public class ToolTip : System.Windows.Controls.ToolTip
    {
    }

    /// <summary>
    /// The workspace area of one side of the frame's center grid. It shows its splitter only
    /// while it holds a workspace.
    /// </summary>
    public class WorkSpaceGrid : Grid
    {
        private readonly Dock dockType;
        private GridSplitter workspaceGridSplitter;

        public WorkSpaceGrid(Dock dock)
        {
            dockType = dock;
        }

        public Dock DockType
        {
            get { return dockType; }
        }

        public GridSplitter WorkspaceGridSplitter
        {
            get { return workspaceGridSplitter; }
            set
            {
                workspaceGridSplitter = value;
                updateSplitter();
            }
        }

        /// <summary>
        /// Moves the workspace into this area, out of the panel that held it before.
        /// </summary>
        public void TransferWorkSpace(WorkSpace workSpace)
        {
            Panel oldParent = workSpace.Parent as Panel;
            if (oldParent != null)
            {
                oldParent.Children.Remove(workSpace);
            }

            Children.Add(workSpace);
            updateSplitter();
        }

        private void updateSplitter()
        {
            if (workspaceGridSplitter != null)
            {
                workspaceGridSplitter.SetShown(Children.Count > 0);
            }
        }
    }

    /// <summary>
    /// A side panel whose items are tabs (icon and caption) that switch the shown content.
    /// </summary>
    public class WorkSpace : ContentControl
    {
        private readonly TabControl tabs = new TabControl();
        private Dock dockType = Dock.Left;

        public WorkSpace()
        {
            Content = tabs;
        }

        public Dock DockType
        {
            get { return dockType; }
            set
            {
                dockType = value;
                tabs.TabStripPlacement = value;
            }
        }

        /// <summary>
        /// Adds an item as a tab. A null item (a workspace item that could not be built) is skipped.
        /// </summary>
        public void AddWorkspaceItem(WorkSpaceItem item)
        {
            if (item == null)
            {
                return;
            }

            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(new Image { Source = ControlUtility.LoadImage(item.ImagePath), Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) });
            header.Children.Add(new AccessText { Text = item.Caption, VerticalAlignment = VerticalAlignment.Center });
            tabs.Items.Add(new TabItem { Header = header, Content = item });
        }
    }

    /// <summary>
    /// One page of a workspace.
    /// </summary>
    public class WorkSpaceItem : ContentControl
    {
        public WorkSpaceItem(string imagePath, string caption, UIElement content)
        {
            ImagePath = imagePath;
            Caption = caption;
            Content = content;
        }

        public string ImagePath { get; private set; }
        public string Caption { get; private set; }
    }
}
