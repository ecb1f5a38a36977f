/*
 * Hands the open pictures to another running application. It finds that application's top-level
 * window, saves every dirty document, and writes every document's path to the link file. It then
 * posts a message whose two arguments are numbers parsed from the link file's name and closes this
 * application's main window. When the window is not found, a dialog is shown instead and nothing
 * is exported.
 */
using System.IO;
namespace Talretec.PictureStyler.App
{
    internal sealed class ExportToShowActor : PictureStylerActor
    {
        #region Need Import Method
        /// <summary>
        /// Win32 base value for application-defined window messages.
        /// </summary>
        public const int WM_USER = 0x400;
        public const int UM_INSERT_PICTURE_FROM_PICTURESTYLER = 1434;
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern System.IntPtr FindWindow(string strClassName, string strWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool PostMessage(int hWnd, uint Msg, int wParam, int lParam);
        #endregion

        #region Override
        protected override bool OnRun(object element)
        {
            // Looks up a top-level window by class name only; a null window name matches any
            // title, and a zero handle means no such window.
            var intPtr = FindWindow("HslFrame_9" /* Frame ID */, null);
            var hshow = (int)intPtr;
            if(hshow == 0)
            {
                var dlg = new Control.AppDialog(Util.StringManager.GetString("IDS_ExportToShow"), Util.StringManager.GetString("IDS_AppDlg_12"),
                    Util.StringManager.GetString("IDS_Close"), Util.StringManager.GetString("IDS_Cancel"));
                var result = dlg.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true closes the main
                // window.
                if(result != null && (bool)result)
                {
                    System.Windows.Application.Current.MainWindow.Close();
                    return false;
                }
                return false;
            }

            // Dirty documents are saved before their paths are written, so the receiver reads
            // saved files.
            foreach(var item in Service.ViewModels.Instance.Collection)
            {
                if(item.IsDirty)
                {
                    SaveDocUtil.ApplyEdit(item);
                    SaveDocUtil.Save(item);
                }
            }

            // 파일이 있으면 지우고
            if(System.IO.File.Exists(PictureStyler.LinkFilePath))
            {
                System.IO.File.Delete(PictureStyler.LinkFilePath);
            }

            using(var stream = File.Create(PictureStyler.LinkFilePath))
            {
                using(var streamWriter = new StreamWriter(stream, System.Text.Encoding.Default))
                {
                    foreach(var item in Service.ViewModels.Instance.Collection)
                    {
                        streamWriter.WriteLine(item.PathName);
                    }
                    streamWriter.Close();
                }

                // Takes the file name after the last backslash, drops "PictureStyler", and parses
                // the first 8 characters and the next 6 as integers. For
                // "PictureStyler12345678901234.txt" this gives 12345678 and 901234. A shorter or
                // non-numeric name throws.
                var str = PictureStyler.LinkFilePath;
                str = str.Substring(str.LastIndexOf(@"\"));
                str = str.Replace("PictureStyler", "");
                str = str.Replace("\\", "");
                int result = int.Parse(str.Substring(0, 8));
                int second = int.Parse(str.Substring(8, 6));

                // PostMessage queues the message and returns without waiting for the receiver.
                PostMessage(hshow, UM_INSERT_PICTURE_FROM_PICTURESTYLER, result, second);

                System.Windows.Application.Current.MainWindow.Close();
                return true;
            }
        }
        #endregion

        #region Create Method
        public static ExportToShowActor Create()
        {
            return new ExportToShowActor();
        }
        #endregion
    }
}
