/*
 * Window-level actions for the main window: minimizing it, switching it between normal and
 * maximized, and closing the program. Each is an Actor whose Run ignores its element argument.
 * Close asks through a dialog in LorviBex mode and otherwise shuts down directly.
 */
using System.Windows;

using Talretec.Frame;
using Talretec.Control;
using Talretec.AlbumMaker.Manager;
using Talretec.AlbumMaker.View;
using Talretec.AlbumMaker.Service;
using Talretec.AlbumMaker.DataLogic;

namespace Talretec.AlbumMaker.App
{
    class Minimize : Actor
    {
        public override bool Run(object element)
        {
            AlbumMaker.Current.MainWindow.WindowState = WindowState.Minimized;
            return false;
        }
    }

    class SwitchWindowState : Actor
    {
        public override bool Run(object element)
        {
            // Any state other than Normal, including Minimized, goes to Normal; only Normal
            // becomes Maximized.
            if (AlbumMaker.Current.MainWindow.WindowState == WindowState.Normal)
                AlbumMaker.Current.MainWindow.WindowState = WindowState.Maximized;
            else
                AlbumMaker.Current.MainWindow.WindowState = WindowState.Normal;
            return true;
        }
    }

    class Close : Actor
    {
        public override bool Run(object element)
        {
            // 한쇼 모드이면 한쇼로 내보내기 할 것인지 물어본 후 종료
            if (AlbumMaker.IsLorviBexMode)
            {
                AppDialog dialog = new AppDialog(StringManager.GetString("IDS_AppDlg_07"), StringManager.GetString("IDS_AppDlg_08"),
                    StringManager.GetString("IDS_ExportToShow"), StringManager.GetString("IDS_Close"), StringManager.GetString("IDS_Cancel"));
                dialog.ShowDialog();

                // OK runs ExportToShow with a null element, and Extra shuts down with true. Any
                // other result, such as Cancel, leaves the program running.
                if (dialog.Result == AppDialog.ResultType.OK)
                {
                    ExportToShow export = new ExportToShow();
                    export.Run(null);
                }
                else if (dialog.Result == AppDialog.ResultType.Extra)
                {
                    AlbumMaker.Shutdown(true);
                }
            }
            else
            {
                // Outside that mode no dialog is shown.
                AlbumMaker.Shutdown(false);
            }

            return false;
        }
    }
}
