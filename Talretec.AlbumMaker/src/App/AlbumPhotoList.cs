/*
 * Implements album commands as Actor subclasses, each doing its work in Run: refreshing two update
 * helpers, adding image files to an album, sending selected photos to an external editor, deleting
 * photos or a whole album, and changing the album theme. Each command takes the album id from the
 * AlbumMakerView singleton, either the current one or the first selected one. It hands storage
 * changes to the AlbumTransaction and CatalogTransaction singletons and uses AppDialog prompts for
 * limits, missing files and confirmations. ChangeTheme runs its work on a BackgroundWorker and
 * closes its wait dialog in the completion handler. Every Run shown here returns false.
 */
#region

using Talretec.Frame;
using Talretec.Type;
using System;

using System.IO;
using System.Linq;
using System.Text;
using Talretec.AlbumMaker.View;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

#endregion

namespace Talretec.AlbumMaker.App
{
    using System.Collections.Generic;

    class AlbumPhotoList : Actor
    {
        public override bool Run(object element)
        {
            // New helper instances are created on each call, and their Update methods run one
            // after the other, delete first and then edit.
            new UpdateDeletePhotoFromAlbum().Update();
            new UpdateEditPhotoFromAlbum().Update();
            return false;
        }
    }

    class AddPhotoToAlbum : Actor
    {
        public override bool Run(object element)
        {
            Talretec.AlbumMaker.View.FileDialog openDlg = null;
            if (AlbumMaker.IsLorviBexMode)
            {
                // Adding is refused once the first selected album holds 500 or more images. For
                // example, an album with 500 images gets the prompt, and Run returns before any
                // file dialog opens.
                if (DataLogic.AlbumTransaction.Instance.GetImageCount(AlbumMakerView.Instance.SelectedAlbumIds[0]) >= 500)
                {
                    Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                        Manager.StringManager.GetString("IDS_AppDlg_25"),
                        Manager.StringManager.GetString("IDS_AppDlg_28"),
                        Manager.StringManager.GetString("IDS_Confirm"));
                    prompt.ShowDialog();
                    return false;
                }
                // LorviBex mode opens the dialog as OpenDirectoryOnly and the other mode opens it
                // as OpenCatalog; both filter by the same image extensions.
                openDlg = new Talretec.AlbumMaker.View.FileDialog(Talretec.AlbumMaker.View.FileDialog.Mode.OpenDirectoryOnly,
                                                                        Talretec.AlbumMaker.View.FileDialog.ImageExtentions);
                
            }
            else 
            {
                openDlg =
                    new Talretec.AlbumMaker.View.FileDialog(Talretec.AlbumMaker.View.FileDialog.Mode.OpenCatalog,
                                                                        Talretec.AlbumMaker.View.FileDialog.ImageExtentions);
            }

   
            // ShowDialog returns a nullable bool, so only an explicit true goes on; false or null
            // adds nothing.
            if (openDlg.ShowDialog() == true)
            {
                List<string> pathList = new List<string>();
                string abandonFileName = string.Empty;


                // The dialog's chosen items are split here: paths that still exist are kept, and
                // missing ones are joined into one text, each followed by a newline.
                foreach (Talretec.Control.PhotoListBoxItem item in openDlg.selectedListBox.Items)
                {
                    if (!File.Exists(item.Path))
                    {
                        abandonFileName += item.Path + Environment.NewLine;
                    }
                    else
                    {
                        pathList.Add(item.Path);
                    }
                }

                // Missing files are reported together in one prompt, but the existing files are
                // still added afterwards.
                if (!Talretec.Util.StringUtil.IsNullOrEmpty(abandonFileName))
                {
                    Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                    Manager.StringManager.GetString("IDS_AppDlg_25"),
                    Manager.StringManager.GetString("IDS_AppDlg_26") + Environment.NewLine + abandonFileName ,
                    Manager.StringManager.GetString("IDS_Confirm"));
                    prompt.ShowDialog();
                }

                // If every chosen file was missing, nothing reaches the transaction layer.
                if (pathList.Count == 0)
                {
                    return false;
                }

                DataLogic.AlbumTransaction.Instance.AddImages(AlbumMakerView.Instance.SelectedAlbumIds[0], pathList);
            }
            return false;
        }
    }

    class EditPhotoFromAlbum : Actor
    {
        /// <summary>
        /// This is a relative path, so File.Exists and Process.Start resolve it against the
        /// process's current directory.
        /// </summary>
        private readonly string effectorPath = @"PictureStyler.exe";
        public override bool Run(object element)
        {
            // Only the first element with this id is used, cast with as, so a different control
            // type yields null.
            System.Collections.IList lst = Talretec.Frame.FrameManager.Instance.FindElementsById("AlbumPhotoList");
            Talretec.Control.PhotoListBox albumPhotoList = lst[0] as Talretec.Control.PhotoListBox;

            if (!System.IO.File.Exists(this.effectorPath))
            {
                new Talretec.Control.AppDialog(
                       Manager.StringManager.GetString("IDS_PhotoEdit"),
                        Manager.StringManager.GetString("IDS_AppDlg_10"),
                        Manager.StringManager.GetString("IDS_Confirm")).ShowDialog();
                return false;
            }
            
            List<string> existPathList = new List<string>();
            
            // Item Ids are collected, not file paths, and these ids are the keys saved in the link
            // data.
            foreach (Talretec.Control.PhotoListBoxItem item in albumPhotoList.SelectedItems)
            {
                existPathList.Add(item.Id);
            }

            if (existPathList.Count == 0)
            {
                return false;
            }

            //将编辑的targetIds存储到文件中
            string linkFileId = System.Guid.NewGuid().ToString();
            // The ids are stored under a fresh GUID key. The same key builds the file path passed
            // to the editor and is used afterwards to read back its results.
            Talretec.AlbumMaker.Filter.DocumentInfo.SaveLinkData(linkFileId, existPathList);
            
            //强制回收
            GC.Collect();
            // Waiting for pending finalizers makes every finalizer queued by the collection finish
            // before the editor process starts.
            GC.WaitForPendingFinalizers();

            //打开小画家
            System.Diagnostics.Process process = System.Diagnostics.Process.Start(this.effectorPath,
                "/pe \"" + Talretec.AlbumMaker.Filter.DocumentInfo.LinkFileDir + linkFileId + "\"");
        

            //挂机等待小画家关闭
            process.WaitForExit();

            // The result maps each original image id to the path the editor produced for it.
            Dictionary<string, string> existedEditedFiles = Talretec.AlbumMaker.Filter.DocumentInfo.GetLinkData(linkFileId);

            foreach (string existPath in existedEditedFiles.Keys)
            {
                string existOutPath = DataLogic.CatalogTransaction.Instance.GetImagePath(existPath);

                // If the output path equals the catalog's current path, the image was changed in
                // place and is only refreshed. Otherwise the new file is added to the catalog, and
                // the current album's entry is switched from the old id to the new one.
                if (existedEditedFiles[existPath].Equals(existOutPath))
                {
                    DataLogic.CatalogTransaction.Instance.UpdateImage(existPath);
                }
                else
                {
                    string newImgId = DataLogic.CatalogTransaction.Instance.AddImage(existedEditedFiles[existPath]);
                    DataLogic.AlbumTransaction.Instance.ChangeImage(Talretec.AlbumMaker.View.AlbumMakerView.Instance.CurrentAlbumId, existPath, newImgId); 
                }
            
            }   

            return false;
        }
    }

    class DeletePhotoFromAlbum : Actor
    {
        public override bool Run(object element)
        {
            System.Collections.IList lst = Talretec.Frame.FrameManager.Instance.FindElementsById("AlbumPhotoList");
            Talretec.Control.PhotoListBox albumPhotoList = lst[0] as Talretec.Control.PhotoListBox;

            List<string> existItemIds = new List<string>();
            foreach (Talretec.Control.PhotoListBoxItem item in albumPhotoList.SelectedItems)
            {
                existItemIds.Add(item.Id);
            }

            // Selecting as many photos as the album holds counts as deleting the whole album. For
            // example, with 3 images and 3 selected, the album prompt appears; an empty album with
            // nothing selected also matches, since 0 equals 0.
            if (DataLogic.AlbumTransaction.Instance.GetImageCount(AlbumMakerView.Instance.CurrentAlbumId) == existItemIds.Count)
            {
                Talretec.Control.AppDialog prompt = null;
                if (AlbumMaker.IsLorviBexMode)
                {
                    prompt = new Talretec.Control.AppDialog(
                   Manager.StringManager.GetString("IDS_AppDlg_07"),
                  Manager.StringManager.GetString("IDS_AppDlg_08"),
                   Manager.StringManager.GetString("IDS_Close"),
                   Manager.StringManager.GetString("IDS_Cancel"));
                }
                else
                {
                    prompt = new Talretec.Control.AppDialog(
                    Manager.StringManager.GetString("IDS_AppDlg_05"),
                   Manager.StringManager.GetString("IDS_AppDlg_04_2"),
                    Manager.StringManager.GetString("IDS_Delete"),
                    Manager.StringManager.GetString("IDS_Cancel"));
                }
                
                if (prompt.ShowDialog() == true)
                {
                    // Once the album is deleted, LorviBex mode shuts the application down, while
                    // the other mode runs MoveAlbumList.
                    DataLogic.AlbumTransaction.Instance.DeleteAlbum(AlbumMakerView.Instance.CurrentAlbumId);
                    
                    if (AlbumMaker.IsLorviBexMode)
                    {
                        AlbumMaker.Shutdown(true);
                    }
                    else
                    { 
                        new MoveAlbumList().Run(null);
                    }



                }
                // The method returns here whether the album prompt was confirmed or cancelled, so
                // the photo-delete prompt below never shows in this case.
                return false;

            }
            
            Talretec.Control.AppDialog prompt2 = new Talretec.Control.AppDialog(
                    Manager.StringManager.GetString("IDS_AppDlg_03"),
                    Manager.StringManager.GetString("IDS_AppDlg_04_1"),
                   Manager.StringManager.GetString("IDS_Delete"),
                   Manager.StringManager.GetString("IDS_Cancel"));
            if (prompt2.ShowDialog() == true)
            {
                // Only the selected ids are removed, and from CurrentAlbumId rather than from the
                // first selected album.
                DataLogic.AlbumTransaction.Instance.DeleteImages(AlbumMakerView.Instance.CurrentAlbumId, existItemIds);
            }

            return false;
        }
    }

    class ChangeTheme : Actor
    {
        /// <summary>
        /// Run sets this field when it shows the dialog, and the completion handler closes it.
        /// </summary>
        private Talretec.Control.WaitDialog waitDlg;

        /// <summary>
        /// There is one worker per ChangeTheme instance, and its handlers are attached once in the
        /// constructor.
        /// </summary>
        private System.ComponentModel.BackgroundWorker changeWorker = new System.ComponentModel.BackgroundWorker();
        public ChangeTheme()
            : base()
        {
            changeWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(changeWorker_DoWork);
            changeWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(changeWorker_RunWorkerCompleted);
        }

        public override bool Run(object element)
        {
            // While a theme change is still running, any further request is ignored.
            if (changeWorker.IsBusy)
            {
                return false;
            }

            Talretec.Control.PhotoListBox photoList = element as Talretec.Control.PhotoListBox;
            // The theme change starts only when the element has a selected item and at least one
            // album is selected; otherwise nothing happens and no dialog appears.
            if (element != null && photoList.SelectedItem != null
                                            && AlbumMakerView.Instance.SelectedAlbumIds.Count != 0)
            {
                waitDlg = new Talretec.Control.WaitDialog();
                waitDlg.Show();

                Talretec.Control.PhotoListBoxItem item = photoList.SelectedItem as Talretec.Control.PhotoListBoxItem;
                // The selected item's Id goes to the worker as the theme id.
                changeWorker.RunWorkerAsync(item.Id);
            }
            return false;
          
        }
 

        /// <summary>
        /// This runs on the worker thread. It checks that the argument is a non-empty string and
        /// then applies it to the first selected album.
        /// </summary>
        private void changeWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Debug.AssertThrow(e.Argument != null, Type.eErrorCode.ARGUMENT_NULL);

            string albumThemeId = e.Argument as string;
            Debug.AssertThrow(!Talretec.Util.StringUtil.IsNullOrEmpty(albumThemeId), Type.eErrorCode.OUT_OF_MEMORY);

            DataLogic.AlbumTransaction.Instance.ChangeAlbumTheme(AlbumMakerView.Instance.SelectedAlbumIds[0], albumThemeId);

           
        }

        /// <summary>
        /// This runs after DoWork whether DoWork finished or threw, and its only action is closing
        /// the wait dialog.
        /// </summary>
        private void changeWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (waitDlg != null)
            {
                waitDlg.Close();
            }
        }
    
    }
}
