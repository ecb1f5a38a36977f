/*
 * Provides Actor commands that open or close app bar sub-panels and export the current album. The
 * panel commands pass a panel name to AlbumMakerView.SwitchAppBarSubPanelState: the Switch
 * commands return true, and the Close commands pass false and return false. ExportToShow and
 * ExportToPng follow the same pattern: Run picks a target and shows a WaitDialog, a
 * BackgroundWorker exports CurrentAlbumId through AlbumTransaction, and the completion handler
 * closes the dialog before reporting or acting on the result. In LorviBex mode, ExportToShow looks
 * up a top-level window by class name through user32, exports to AlbumMaker.LinkFilePath, sends
 * that window a custom message and shuts down, while ExportToPng does nothing in that mode.
 */
#region

using Talretec.Frame;
using Talretec.Type;

using System;
using System.Text;
using Talretec.AlbumMaker.View;

#endregion

namespace Talretec.AlbumMaker.App
{
    class SwitchAlbumPhotoPanel : Actor
    {
        /// <summary>
        /// This calls the overload without an explicit state, unlike CloseAlbumPhotoPanel, which
        /// passes false.
        /// </summary>
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("AlbumPhotoPanel");
            return true;
        }
    }

    class CloseAlbumPhotoPanel : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("AlbumPhotoPanel", false);
            return false;
        }
    }

    class SwitchThemePanel : Actor
    {
        /// <summary>
        /// This mirrors SwitchAlbumPhotoPanel, with ThemePanel as the panel name.
        /// </summary>
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("ThemePanel");
            return true;
        }
    }

    class CloseThemePanel : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SwitchAppBarSubPanelState("ThemePanel", false);
            return false;
        }
    }

    class ExportToShow : Actor
    {
        /// <summary>
        /// WM_USER is the Win32 start of the application-defined message range, 0x400 (1024), so
        /// the custom message below is 1024 + 409 = 1433.
        /// </summary>
        public const int WM_USER = 0x400;
        public const int UM_INSERT_ALBUM_FROM_ALBUMMAKER = WM_USER + 409;

        /// <summary>
        /// FindWindow returns zero when no top-level window has the given class name; callers cast
        /// the result to int and compare it with 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern IntPtr FindWindow(string strClassName, string strWindowName);

        /// <summary>
        /// SendMessage is synchronous: it returns only after the target window has handled the
        /// message.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        private System.ComponentModel.BackgroundWorker exportWorker = new System.ComponentModel.BackgroundWorker();
        private Talretec.Control.WaitDialog waitDlg;

        /// <summary>
        /// Both worker handlers are attached once here, so each ExportToShow instance reuses a
        /// single worker.
        /// </summary>
        public ExportToShow()
            : base()
        {
            exportWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(exportWorker_DoWork);
            exportWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(exportWorker_RunWorkerCompleted);
        }


        public override bool Run(object element)
        {
            // In LorviBex mode, the target window must exist before exporting. If it is missing,
            // the prompt offers to close the application, and no export runs whichever way it is
            // answered.
            if (AlbumMaker.IsLorviBexMode)
            {
                int hText = (int)FindWindow("HslFrame_9", null);
                if (hText == 0)
                {
                    Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                        Manager.StringManager.GetString("IDS_ExportToShow"),
                        Manager.StringManager.GetString("IDS_AppDlg_30"),
                        Manager.StringManager.GetString("IDS_Close"),
                        Manager.StringManager.GetString("IDS_Cancel"));
                    if (prompt.ShowDialog() == true)
                    {
                        AlbumMaker.Shutdown(true);
                        return false;
                    }
                    return false;
                }
                // Any old file at LinkFilePath is removed first, and the worker then exports to
                // that same path.
                if (System.IO.File.Exists(AlbumMaker.LinkFilePath))
                {
                    System.IO.File.Delete(AlbumMaker.LinkFilePath);
                }
                waitDlg = new Talretec.Control.WaitDialog();
                waitDlg.Show();
                exportWorker.RunWorkerAsync(AlbumMaker.LinkFilePath);
            }
            else
            {
                Talretec.AlbumMaker.View.FileDialog fdlg =
                    new Talretec.AlbumMaker.View.FileDialog(Talretec.AlbumMaker.View.FileDialog.Mode.Save, new string[] { ".show" });
            
                // The save dialog is prefilled with the current album's name.
                fdlg.saveFileName.Text = Talretec.AlbumMaker.DataLogic.AlbumTransaction.Instance.GetAlbumName(Talretec.AlbumMaker.View.AlbumMakerView.Instance.CurrentAlbumId);
                if (fdlg.ShowDialog() == true)
                {
                    string showPath = fdlg.saveFileName.Text;
                    // The extension check is case-sensitive. For example, "trip" becomes
                    // "trip.show", and "trip.SHOW" becomes "trip.SHOW.show".
                    if (!".show".Equals(System.IO.Path.GetExtension(showPath)))
                    {
                        showPath += ".show";
                    }

                    // Any failure while removing an existing target file shows the path with an
                    // error text and stops before the worker starts.
                    try
                    {
                        if (System.IO.File.Exists(showPath))
                        {
                            System.IO.File.Delete(showPath);
                        }
                    }
                    catch
                    {
                        Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                            Manager.StringManager.GetString("IDS_ExportToShow"),
                            showPath + Manager.StringManager.GetString("IDS_AppDlg_19"),
                            Manager.StringManager.GetString("IDS_Confirm"));
                        prompt.ShowDialog();
                        return false;
                    }

                    waitDlg = new Talretec.Control.WaitDialog();
                    waitDlg.Show();
                    exportWorker.RunWorkerAsync(showPath);
                }
            }
            return false;
        }

        /// <summary>
        /// The path is stored in e.Result so the completion handler can report it and pass it on.
        /// </summary>
        private void exportWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        { 
            Debug.AssertThrow(e.Argument != null, Type.eErrorCode.ARGUMENT_NULL);
            string showPath = e.Argument as string;
            Debug.AssertThrow(!Talretec.Util.StringUtil.IsNullOrEmpty(showPath), Type.eErrorCode.OUT_OF_MEMORY);

            Talretec.AlbumMaker.DataLogic.AlbumTransaction.Instance.ExportToHShow(
                                            Talretec.AlbumMaker.View.AlbumMakerView.Instance.CurrentAlbumId, showPath);
            e.Result = showPath;
        }

        private void exportWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (waitDlg != null)
            {
                waitDlg.Close();
            }
            // The handler returns before reading e.Result, because reading Result on a
            // BackgroundWorker that threw raises an exception.
            if (e.Error != null)
            {
                Talretec.Control.AppDialog errorPrompt = new Talretec.Control.AppDialog(
                    Manager.StringManager.GetString("IDS_ExportToShow"),
                    e.Error.Message,
                    Manager.StringManager.GetString("IDS_Confirm"));
                errorPrompt.ShowDialog();
                return;
            }
            if (AlbumMaker.IsLorviBexMode)
            {
                // The window is looked up again rather than reusing the handle from Run, and the
                // same close prompt appears if it is now gone.
                int hText = (int)FindWindow("HslFrame_9", null);
                if (hText == 0)
                {

                    Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                        Manager.StringManager.GetString("IDS_ExportToShow"),
                        Manager.StringManager.GetString("IDS_AppDlg_30"),
                        Manager.StringManager.GetString("IDS_Close"),
                        Manager.StringManager.GetString("IDS_Cancel"));
                    if (prompt.ShowDialog() == true)
                    {
                        AlbumMaker.Shutdown(true);
                    }
                    return;
                }
                // After sending the message with zero parameters, the application shuts down
                // without asking.
                SendMessage(hText, UM_INSERT_ALBUM_FROM_ALBUMMAKER, 0, 0);
                AlbumMaker.Shutdown(true);
            }
            else
            { 
                Talretec.Control.AppDialog prompt = new Talretec.Control.AppDialog(
                    Manager.StringManager.GetString("IDS_ExportToShow"),
                    Manager.StringManager.GetString("IDS_AppDlg_14") + Environment.NewLine + e.Result,
                    Manager.StringManager.GetString("IDS_Confirm"));
                prompt.ShowDialog();

                // The exported file opens automatically only if a file exists at HShowInstallPath;
                // it is passed as a quoted argument so paths with spaces stay whole.
                if (System.IO.File.Exists(Manager.SetupManager.Instance.HShowInstallPath))
                {
                    System.Diagnostics.Process.Start(
                           Manager.SetupManager.Instance.HShowInstallPath, "\"" + e.Result + "\"");
                }
            }


        }
    }

    class ExportToPng : Actor
    {
        private System.ComponentModel.BackgroundWorker exportWorker = new System.ComponentModel.BackgroundWorker();
        private Talretec.Control.WaitDialog waitDlg;

        public ExportToPng()
            : base()
        {
            exportWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(exportWorker_DoWork);
            exportWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(exportWorker_RunWorkerCompleted);
        }

        public override bool Run(object element)
        {
            // In LorviBex mode, PNG export is not offered at all.
            if (AlbumMaker.IsLorviBexMode)
            {
                return false;
            }
            string path = string.Empty;

            // The dialog is opened in SaveDir mode with a single empty extension. It is prefilled
            // with the album name, and the chosen path is read back from the same property.
            Talretec.AlbumMaker.View.FileDialog saveDlg = new Talretec.AlbumMaker.View.FileDialog(Talretec.AlbumMaker.View.FileDialog.Mode.SaveDir, new string[] { "" });

            saveDlg.SaveFilePath = Talretec.AlbumMaker.DataLogic.AlbumTransaction.Instance.GetAlbumName(Talretec.AlbumMaker.View.AlbumMakerView.Instance.CurrentAlbumId);
            if (saveDlg.ShowDialog() == true)
            {
                path = saveDlg.SaveFilePath;

                waitDlg = new Talretec.Control.WaitDialog();
                waitDlg.Show();
                exportWorker.RunWorkerAsync(path);
            }
            return false;
        }

        private void exportWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Debug.AssertThrow(e.Argument != null, Type.eErrorCode.ARGUMENT_NULL);
            string savePath = e.Argument as string;
            Debug.AssertThrow(!Talretec.Util.StringUtil.IsNullOrEmpty(savePath), Type.eErrorCode.OUT_OF_MEMORY);

            // The result is the path chosen in the dialog, which the completion handler opens only
            // if it is an existing directory.
            Talretec.AlbumMaker.DataLogic.AlbumTransaction.Instance.ExportToPng(
                                            Talretec.AlbumMaker.View.AlbumMakerView.Instance.CurrentAlbumId, savePath);
            e.Result = savePath;
        }

        private void exportWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (waitDlg != null)
            {
                waitDlg.Close();
            }
            // No folder opens if the worker threw.
            if (e.Error != null)
            {
                return;
            }
            string path = e.Result as string;
            
            //打开导出png图片存放的文件夹
            if (System.IO.Directory.Exists(path))
            {
                // Passing a directory path to Process.Start opens it through the shell.
                System.Diagnostics.Process.Start(path);
            }
        }
    }

    /// <summary>
    /// Run performs no action and returns false.
    /// </summary>
    class EditAlbum : Actor
    {
        public override bool Run(object element)
        {
            return false;
        }
    }
}
