/*
 * Lets the user pick which folders on fixed drives are managed, using a folder tree on the left
 * and a pending list on the right; only the OK button writes that list into SetupManager and
 * restarts AutoCatalogManager. Window_Loaded builds the drive roots first and then copies the
 * stored directories into the list. Each tree node starts with a single placeholder child so it
 * shows an expander, and directory_Expanded swaps that placeholder for real subfolders the first
 * time the node opens. Adding a path removes list entries nested with it, and the mouse handlers
 * tell a tap from a drag so that a tap toggles expansion.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Talretec.AlbumMaker.Manager;
using Talretec.Control;
using Talretec.Type;
using Talretec.Util;
using Talretec.Frame;
using Microsoft.Win32;
using Point = System.Windows.Point;

namespace Talretec.AlbumMaker.View
{
    using System.Collections.Generic;

    /// <summary>
    /// DirectoryManageDialog.xaml 
    /// </summary>
    public partial class DirectoryManageDialog : Window
    {
        /// <summary>
        /// 제외 대상 디렉토리 목록
        /// </summary>
        private List<string> excludeDirectories = new List<string>();

        /// <summary>
        /// A null placeholder added as the only child of every unexpanded node; directory_Expanded
        /// recognises an unloaded node by a single child equal to this value.
        /// </summary>
        private object dummyNode = null;     
        /// <summary>
        /// Set on mouse down and cleared once the pointer moves past the system drag distance or
        /// the button is released; only a press that stays a tap toggles expansion.
        /// </summary>
        private bool isTap;
        /// <summary>
        /// Static, so it is shared by every instance of the dialog; it is measured relative to
        /// FrameManager.Instance.MainWindow, as the move check is.
        /// </summary>
        private static Point ButtonDownPos { get; set; }

        /// <summary>
        /// Covers the main window: the dialog is maximized if the main window is, and otherwise
        /// copies its actual width and height.
        /// </summary>
        public DirectoryManageDialog()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow ;
            if (Application.Current.MainWindow.WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Maximized;
            }
            else
            {
                Width = Application.Current.MainWindow.ActualWidth;
                Height = Application.Current.MainWindow.ActualHeight;
            }
            excludeDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            excludeDirectories.Add(Environment.GetFolderPath(Environment.SpecialFolder.System));
            excludeDirectories.Add(Environment.GetEnvironmentVariable("SystemRoot"));

        }
        
        /// <summary>
        /// This runs on Loaded rather than in the constructor because LoadManagedDirectories sizes
        /// its items from addedDirList.ActualWidth, which is only set after layout.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            InitDirTree();
            LoadManagedDirectories();
        }

        /// <summary>
        /// Rebuilds the pending list from the stored directories, using each path as both key and
        /// text and making each item 20 units narrower than the list.
        /// </summary>
        private void LoadManagedDirectories()
        {
            addedDirList.Items.Clear();
            foreach (string directory in SetupManager.Instance.ManagedDirecories)
            {
                ExtListBoxItem item = new ExtListBoxItem(directory, directory);
                item.Width = addedDirList.ActualWidth - 20;
                item.Height = 26;
                addedDirList.Items.Add(item);
            }
        }

        /// <summary>
        /// Only ready fixed drives are shown. For example, label "Data" and name "D:\" gives the
        /// header "Data (D:)", while the Tag keeps "D:\", which the length check in AddDirBtn_Click
        /// treats as a root.
        /// </summary>
        private void InitDirTree()
        {
            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                if (info.DriveType == DriveType.Fixed && info.IsReady)
                {
                    TreeViewItem item = new TreeViewItem();
                    item.Header = info.VolumeLabel + " (" + info.Name.Replace("\\", "") + ")";
                    item.Tag = info.Name;
                    item.FontSize = 15;
                    item.Items.Add(dummyNode);
                    item.Expanded += new RoutedEventHandler(directory_Expanded);
                    foldersItem.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Scans the list linearly for a key equal to path. It returns true on the first match and
        /// false when the list is empty.
        /// </summary>
        private bool IsExistsPath(string path)
        {
            foreach (ExtListBoxItem item in addedDirList.Items)
            {
                if (item.Key.Equals(path))
                {
                    return true;
                }
            }

            return false;
        }
        #region 컨트롤 이벤트 핸들러
        private void AddDirBtn_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem selectedFolder = (TreeViewItem)foldersItem.SelectedItem;
            if(null != selectedFolder)
            {
                string path = selectedFolder.Tag as string;
                // A drive root such as "C:\" (three characters) is refused along with the excluded
                // system folders.
                if (path.Length <= 3 || this.excludeDirectories.Contains(path))
                {
                    AppDialog warning = new AppDialog(StringManager.GetString("IDS_AddDirectory"), StringManager.GetString("IDS_AppDlg_16"), StringManager.GetString("IDS_Confirm"));
                    warning.ShowDialog();
                    return;
                }

                // The loop runs backwards so that RemoveAt(i) does not shift entries not yet
                // visited. An exact duplicate aborts the add. If the new path lies inside a listed
                // folder, for example "D:\Photos\2020" under "D:\Photos", the user is asked:
                // accepting drops the parent entry, and declining aborts. Appending "\" stops
                // "D:\Photos2" from matching "D:\Photos".
                for (int i = addedDirList.Items.Count-1; i>=0; i--)
                {
                    ExtListBoxItem item = addedDirList.Items[i] as ExtListBoxItem;

                    if (item.Key.Equals(path))
                    {
                        AppDialog warning = new AppDialog(StringManager.GetString("IDS_AddDirectory"), StringManager.GetString("IDS_AppDlg_12"), StringManager.GetString("IDS_Confirm"));
                        warning.ShowDialog();
                        return;
                    }
                    else if (path.StartsWith(item.Key.TrimEnd('\\') + "\\"))
                    {
                        AppDialog warning = new AppDialog(StringManager.GetString("IDS_AddDirectory"), StringManager.GetString("IDS_AppDlg_15"), StringManager.GetString("IDS_Add"), StringManager.GetString("IDS_DoNotAdd"));
                        if (warning.ShowDialog() == true)
                        {
                            addedDirList.Items.RemoveAt(i);
                        }
                        else
                        {
                            return;
                        }
                    }
                }

                // Drops listed entries that lie under the new path without asking; for example,
                // adding "D:\Photos" removes "D:\Photos\2020".
                for (int i = addedDirList.Items.Count - 1; i >= 0; i--)
                {
                    ExtListBoxItem item = addedDirList.Items[i] as ExtListBoxItem;
                    if (item.Key.StartsWith(path.TrimEnd('\\') + "\\"))
                    {
                        addedDirList.Items.RemoveAt(i);
                    }
                }

                // The new entry goes to the end of the list and becomes the selection.
                ExtListBoxItem addedItem = new ExtListBoxItem(path, path);
                addedItem.Width = addedDirList.ActualWidth - 20;
                addedItem.Height = 26;
                addedDirList.Items.Add(addedItem);
                addedDirList.SelectedIndex = addedDirList.Items.IndexOf(addedItem);
            }
        }

        private void DeleteDirBtn_Click(object sender, RoutedEventArgs e)
        {
            // Iterates backwards so that every selected entry can be removed by index without
            // skipping any.
            for (int i = addedDirList.Items.Count - 1; i >= 0; i--)
            { 
                if (addedDirList.SelectedItems.Contains(addedDirList.Items[i]))
                {
                    addedDirList.Items.RemoveAt(i); 
                }
            }
        }

        private void foldersItem_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Swallowing double clicks keeps the tree's own double-click expansion from competing
            // with the tap toggle in foldersItem_MouseUp.
            e.Handled = true;
        }

        private void foldersItem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            isTap = true;
            ButtonDownPos = e.GetPosition(FrameManager.Instance.MainWindow);
        }

        private void foldersItem_MouseMove(object sender, MouseEventArgs e)
        {
            // Motion along either axis counts, while either the left or the right button is held.
            if (e.LeftButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed)
            {
                Point point = e.GetPosition(FrameManager.Instance.MainWindow);

                SizeF diff = SizeF.Create((float)(point.X - ButtonDownPos.X), (float)(point.Y - ButtonDownPos.Y));
                if (MathUtil.Abs(diff.CX) >= System.Windows.SystemParameters.MinimumHorizontalDragDistance || MathUtil.Abs(diff.CY) >= System.Windows.SystemParameters.MinimumVerticalDragDistance)
                {
                    isTap = false;
                }
            }
        }

        private void foldersItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (isTap)
            {
                // The sender must be the TreeView. The toggle acts on the tree's selected item,
                // not on a hit-tested node.
                TreeView tree = sender as TreeView;
                TreeViewItem item = tree.SelectedItem as TreeViewItem;

                if (item != null)
                {
                    item.IsExpanded = !item.IsExpanded;
                }
                e.Handled = true;
            }

            isTap = false;
        }
        #endregion

        #region 보조 함수
        /// <summary>
        /// Expanded bubbles, so ancestors' handlers also run when a child opens; the placeholder
        /// check makes those calls do nothing for nodes that are already loaded.
        /// </summary>
        void directory_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            if ((item.Items.Count == 1) && (item.Items[0] == dummyNode))
            {
                item.Items.Clear();
                // Any exception, such as a denied folder, leaves the node empty. Because the
                // placeholder is already gone, the load is not retried.
                try
                {
                    foreach (string dir in Directory.GetDirectories(item.Tag.ToString()))
                    {
                        DirectoryInfo info = new DirectoryInfo(dir);

                        //숨김 폴더 제외
                        if (((info.Attributes & FileAttributes.Hidden) == 0) && ((info.Attributes & FileAttributes.System) == 0))
                        {
                            TreeViewItem subItem = new TreeViewItem();
                            // Shows only the text after the last backslash, while the Tag keeps
                            // the full path.
                            subItem.Header = dir.Substring(dir.LastIndexOf("\\") + 1);
                            subItem.Tag = dir;
                            subItem.FontWeight = FontWeights.Normal;
                            subItem.Items.Add(dummyNode);
                            subItem.Expanded += new RoutedEventHandler(directory_Expanded);
                            item.Items.Add(subItem);
                        }
                        
                    }
                }
                catch (Exception) { }
            }
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // Replaces the stored set with the list in its current order, then restarts the
            // catalog work.
            SetupManager.Instance.ClearManagedDirectories();

            foreach (ExtListBoxItem item in addedDirList.Items)
            {
                SetupManager.Instance.AddManagedDirectory(item.Key);
            }

            AutoCatalogManager.Instance.RestartWork();

            this.DialogResult = true;
            this.Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is written back; the stored directories stay as they were.
            this.DialogResult = false;
            this.Close();
        }
        #endregion
    }
}
