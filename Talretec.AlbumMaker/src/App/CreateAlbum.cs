/*
 * Builds a new album from photos the user picks and opens it for editing. Run hides the current
 * page and shows a file dialog whose mode depends on AlbumMaker.IsLorviBexMode. It then sorts the
 * chosen items into usable entries and missing paths, and reports any missing paths through
 * AppDialog. Finally AlbumTransaction creates the album and AlbumMakerView opens its edit page.
 * Every return path makes the page visible again; cancelling in IsLorviBexMode also calls
 * AlbumMaker.Shutdown(true) first.
 */
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.Control;
using System;
using System.Collections.Generic;
using System.IO;
using Talretec.Util;

namespace Talretec.AlbumMaker.App
{
    internal class CreateAlbum : Actor
    {
        public override bool Run(object element)
        {
            FileDialog fileDialog = null;
            // In IsLorviBexMode the dialog can only pick directories; otherwise it browses the
            // catalog. Both filter on the same image extensions.
            if(AlbumMaker.IsLorviBexMode)
            {
                fileDialog = new FileDialog(FileDialog.Mode.OpenDirectoryOnly, FileDialog.ImageExtentions);
            }
            else
            {
                fileDialog = new FileDialog(FileDialog.Mode.OpenCatalog, FileDialog.ImageExtentions);
            }
            
            // The page stays hidden while the dialog is open, so each return below must call
            // IsVisiblePage(true).
            AlbumMakerView.Instance.IsVisiblePage(false);

            // ShowDialog returns a nullable bool, so only an explicit false counts as a cancel
            // here.
            if (fileDialog.ShowDialog() == false)
            {
                if(AlbumMaker.IsLorviBexMode)
                {
                    AlbumMaker.Shutdown(true);
                }
                AlbumMakerView.Instance.IsVisiblePage(true);
                return false;
            }

            // Add items
            var imagePathList = new List<string>();
            // Collects every missing path, each followed by a newline, so the paths can be listed
            // one per line in the dialogs below.
            string nonExPaths = string.Empty;

            if (AlbumMaker.IsLorviBexMode)
            {
                foreach (PhotoListBoxItem item in fileDialog.selectedListBox.Items)
                {
                    if (File.Exists(item.Path))
                    {
                        imagePathList.Add(item.Path);
                    }
                    else
                    {
                        nonExPaths += item.Path + Environment.NewLine;
                    }
                }
            }
            else
            {
                foreach (PhotoListBoxItem item in fileDialog.selectedListBox.Items)
                {
                    // Outside IsLorviBexMode, a catalog id is preferred over a path. The list
                    // handed to CreateAlbum can therefore mix ids and file paths.
                    if (CatalogTransaction.Instance.GetImageById(item.Id) != null)
                    {
                        imagePathList.Add(item.Id);
                    }
                    else if (File.Exists(item.Path))
                    {
                        imagePathList.Add(item.Path);
                    }
                    else
                    {
                        nonExPaths += item.Path + Environment.NewLine;
                    }
                }
            }

            // If no item survived, nothing is created. The dialog lists every missing path and Run
            // returns false.
            if (imagePathList.Count == 0)
            {
                AppDialog appDlg = new AppDialog(StringManager.GetString("IDS_NewAlbum"), StringManager.GetString("IDS_AppDlg_27") + Environment.NewLine + nonExPaths, StringManager.GetString("IDS_Confirm"));
                appDlg.ShowDialog();

                AlbumMakerView.Instance.IsVisiblePage(true);
                return false;
            }

            // If only some items are missing, the user is warned and the album is still created
            // from the rest.
            if (false == StringUtil.IsNullOrEmpty(nonExPaths))
            {
                AppDialog appDlg = new AppDialog(StringManager.GetString("IDS_NewAlbum"), StringManager.GetString("IDS_AppDlg_26") + Environment.NewLine + nonExPaths, StringManager.GetString("IDS_Confirm"));
                appDlg.ShowDialog();
            }

            // Create album
            string albumId = AlbumTransaction.Instance.CreateAlbum(DateTime.Now.ToShortDateString(), imagePathList);

            // Run AlbumEdit mode.
            if (AlbumMakerView.Instance.CurrentPageType == PageType.Start)
            {
                // Coming from the start page, the album list is opened before the edit page rather
                // than going straight to the editor.
                AlbumMakerView.Instance.OpenPage(new PageContext(PageType.AlbumList));
            }
            AlbumMakerView.Instance.OpenPage(new AlbumEditPageContext(albumId));
            AlbumMakerView.Instance.IsVisiblePage(true);
            return true;
        }


    }
}
