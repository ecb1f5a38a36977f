using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Control;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.Util;

namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// AlbumMaker's file dialog. In the open modes the user gathers photos into selectedListBox,
    /// whose items carry the catalog id (or the path, for a file not in the catalog) as Id and the
    /// file as Path. In the save modes the user picks a folder and a name; on OK saveFileName and
    /// SaveFilePath hold the full path of the file (Save) or of the folder to write into (SaveDir).
    /// </summary>
    public partial class FileDialog : Window
    {
        #region Types

        public enum Mode
        {
            /// <summary>Photos from the photo list or from folders.</summary>
            OpenCatalog,
            /// <summary>Photos from folders only.</summary>
            OpenDirectoryOnly,
            /// <summary>A file to write.</summary>
            Save,
            /// <summary>A folder to write into.</summary>
            SaveDir
        }

        #endregion

        #region Fields

        /// <summary>
        /// The picture files AlbumMaker handles, as the background catalog scan does.
        /// </summary>
        public static readonly string[] ImageExtentions = new string[] { ".png", ".gif", ".bmp", ".jpeg", ".jpg", ".tiff" };

        /// <summary>
        /// Width the list thumbnails are decoded at.
        /// </summary>
        private const int ThumbnailPixel = 100;

        private Mode mode;
        private string[] extensions;

        /// <summary>
        /// Placeholder child that gives an unexpanded folder node its expander.
        /// </summary>
        private object dummyNode = null;

        /// <summary>
        /// Folder whose pictures are listed; empty while the photo list is shown.
        /// </summary>
        private string currentDirectory = string.Empty;

        private ObservableCollection<PhotoListBoxItem> sourceItems = new ObservableCollection<PhotoListBoxItem>();
        private ObservableCollection<PhotoListBoxItem> selectedItems = new ObservableCollection<PhotoListBoxItem>();

        #endregion

        #region Properties

        /// <summary>
        /// SaveDir: the folder name offered when the dialog opens, and on OK the full path of the
        /// chosen folder. Save: on OK the full path of the file.
        /// </summary>
        public string SaveFilePath { get; set; }

        private bool IsOpenMode
        {
            get { return mode == Mode.OpenCatalog || mode == Mode.OpenDirectoryOnly; }
        }

        #endregion

        #region Constructor

        public FileDialog(Mode mode, string[] extensions)
        {
            InitializeComponent();

            this.mode = mode;
            this.extensions = (extensions ?? new string[0]).Select(ext => ext.ToLower()).ToArray();
            this.Owner = Application.Current.MainWindow;

            sourceListBox.ItemsSource = sourceItems;
            selectedListBox.ItemsSource = selectedItems;
            selectedItems.CollectionChanged += (sender, e) => UpdateOkButton();

            okBtn.Content = StringManager.GetString("IDS_Confirm");
            cancelBtn.Content = StringManager.GetString("IDS_Cancel");
            addBtn.Content = StringManager.GetString("IDS_Add");
            removeBtn.Content = StringManager.GetString("IDS_Remove");
            nameLabel.Content = StringManager.GetString("IDS_FileName");

            if (IsOpenMode)
            {
                this.Title = StringManager.GetString("IDS_AddPhoto");
                namePanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Only the folder tree and the name are needed to save.
                this.Title = StringManager.GetString(mode == Mode.Save ? "IDS_ExportToShow" : "IDS_ExportToPng");
                sourceColumn.Width = new GridLength(1, GridUnitType.Star);
                moveColumn.Width = new GridLength(0);
                selectedColumn.Width = new GridLength(0);
                folderColumn.Width = new GridLength(1, GridUnitType.Star);
                sourceListBox.Visibility = Visibility.Collapsed;
                movePanel.Visibility = Visibility.Collapsed;
                selectedListBox.Visibility = Visibility.Collapsed;
            }

            InitFolderTree();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Top nodes: the photo list (OpenCatalog only), the Pictures folder and the ready fixed and
        /// removable drives. A folder node's Tag holds its path; the photo list node's Tag is null.
        /// </summary>
        private void InitFolderTree()
        {
            if (mode == Mode.OpenCatalog)
            {
                TreeViewItem catalogItem = new TreeViewItem();
                catalogItem.Header = StringManager.GetString("IDS_Catalog");
                catalogItem.Tag = null;
                folderTree.Items.Add(catalogItem);
            }

            string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (Directory.Exists(pictures))
            {
                folderTree.Items.Add(CreateFolderItem(Path.GetFileName(pictures), pictures));
            }

            foreach (DriveInfo info in DriveInfo.GetDrives())
            {
                if ((info.DriveType == DriveType.Fixed || info.DriveType == DriveType.Removable) && info.IsReady)
                {
                    folderTree.Items.Add(CreateFolderItem(info.VolumeLabel + " (" + info.Name.TrimEnd('\\') + ")", info.Name));
                }
            }
        }

        private TreeViewItem CreateFolderItem(string header, string path)
        {
            TreeViewItem item = new TreeViewItem();
            item.Header = header;
            item.Tag = path;
            item.Items.Add(dummyNode);
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            return item;
        }

        /// <summary>
        /// Lists the pictures of a folder (not of its subfolders) in file name order.
        /// </summary>
        private void ShowDirectory(string path)
        {
            currentDirectory = path;
            currentPathBox.Text = path;

            if (!IsOpenMode)
            {
                return;
            }

            sourceItems.Clear();
            string[] files;
            try
            {
                files = Directory.GetFiles(path);
            }
            catch (Exception)
            {
                // An unreadable folder lists nothing.
                return;
            }

            foreach (string file in files.OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                if (extensions.Contains(Path.GetExtension(file).ToLower()))
                {
                    sourceItems.Add(CreateItem(file, file));
                }
            }
        }

        /// <summary>
        /// Lists the photos of the catalog; their items carry the catalog id.
        /// </summary>
        private void ShowCatalog()
        {
            currentDirectory = string.Empty;
            currentPathBox.Text = StringManager.GetString("IDS_Catalog");

            sourceItems.Clear();
            foreach (Model.Image image in CatalogTransaction.Instance.GetAllImages().Values)
            {
                sourceItems.Add(CreateItem(image.Id, image.Path));
            }
        }

        private PhotoListBoxItem CreateItem(string id, string path)
        {
            PhotoListBoxItem item = new PhotoListBoxItem(id, InitUtil.CreateImage(path, ThumbnailPixel));
            item.Path = path;
            item.ItemName = Path.GetFileName(path);
            return item;
        }

        private void UpdateOkButton()
        {
            if (IsOpenMode)
            {
                okBtn.IsEnabled = selectedItems.Count != 0;
            }
            else
            {
                okBtn.IsEnabled = !string.IsNullOrWhiteSpace(saveFileName.Text) && !string.IsNullOrEmpty(currentDirectory);
            }
        }

        /// <summary>
        /// Characters a file name can't hold become '-', so a name such as a date with slashes can
        /// be offered as it is.
        /// </summary>
        private static string ToFileName(string name)
        {
            return string.Join("-", (name ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
        }

        #endregion

        #region Event handlers

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The caller presets the name after construction: saveFileName for Save, SaveFilePath
            // for SaveDir.
            if (mode == Mode.SaveDir && string.IsNullOrEmpty(saveFileName.Text))
            {
                saveFileName.Text = SaveFilePath;
            }
            saveFileName.Text = ToFileName(saveFileName.Text);

            string startDirectory = SetupManager.Instance.LastOpendDirectory;
            if (string.IsNullOrEmpty(startDirectory) || !Directory.Exists(startDirectory))
            {
                startDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            }

            if (mode == Mode.OpenCatalog && CatalogTransaction.Instance.GetAllImages().Count != 0)
            {
                ShowCatalog();
            }
            else
            {
                ShowDirectory(startDirectory);
            }

            UpdateOkButton();
        }

        private void folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            // Subfolders are read on the first expansion, while the dummy node is the only child.
            if ((item.Items.Count == 1) && (item.Items[0] == dummyNode))
            {
                item.Items.Clear();
                try
                {
                    foreach (string dir in Directory.GetDirectories(item.Tag.ToString()))
                    {
                        DirectoryInfo info = new DirectoryInfo(dir);
                        // Hidden and system folders are left out.
                        if (((info.Attributes & FileAttributes.Hidden) == 0) && ((info.Attributes & FileAttributes.System) == 0))
                        {
                            item.Items.Add(CreateFolderItem(info.Name, dir));
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        private void folderTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TreeViewItem item = folderTree.SelectedItem as TreeViewItem;
            if (item == null)
            {
                return;
            }

            if (item.Tag == null)
            {
                ShowCatalog();
            }
            else
            {
                ShowDirectory(item.Tag.ToString());
            }
            UpdateOkButton();
        }

        /// <summary>
        /// Enter in the path box goes to the folder typed there.
        /// </summary>
        private void currentPathBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && Directory.Exists(currentPathBox.Text))
            {
                ShowDirectory(currentPathBox.Text);
                UpdateOkButton();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Adds the chosen photos of the list, or every photo listed when none is chosen. A file
        /// already added is not added twice.
        /// </summary>
        private void addBtn_Click(object sender, RoutedEventArgs e)
        {
            List<PhotoListBoxItem> items = sourceListBox.SelectedItems.Cast<PhotoListBoxItem>().ToList();
            if (items.Count == 0)
            {
                items = sourceItems.ToList();
            }

            foreach (PhotoListBoxItem item in items)
            {
                if (!selectedItems.Any(selected => selected.Path == item.Path))
                {
                    selectedItems.Add(CreateItem(item.Id, item.Path));
                }
            }
        }

        private void removeBtn_Click(object sender, RoutedEventArgs e)
        {
            foreach (PhotoListBoxItem item in selectedListBox.SelectedItems.Cast<PhotoListBoxItem>().ToList())
            {
                selectedItems.Remove(item);
            }
        }

        private void saveFileName_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateOkButton();
        }

        private void okBtn_Click(object sender, RoutedEventArgs e)
        {
            if (!IsOpenMode)
            {
                SaveFilePath = Path.Combine(currentDirectory, saveFileName.Text.Trim());
                saveFileName.Text = SaveFilePath;
            }

            if (!string.IsNullOrEmpty(currentDirectory))
            {
                SetupManager.Instance.LastOpendDirectory = currentDirectory;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Closing the window without OK answers false, as Cancel does.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == null)
            {
                DialogResult = false;
            }
            base.OnClosing(e);
        }

        #endregion
    }
}
