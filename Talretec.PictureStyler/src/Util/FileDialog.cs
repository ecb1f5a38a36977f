using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace Talretec.PictureStyler.Util
{
    /// <summary>
    /// The open dialog for pictures: a thin wrapper over the system open-file dialog that filters
    /// on the given extensions, lets the user pick several files, and keeps the folder they were
    /// picked from.
    /// </summary>
    internal sealed class FileDialog
    {
        public enum Mode
        {
            Open
        }

        /// <summary>
        /// The picture types the program opens; the same list that a file drop accepts.
        /// </summary>
        public static readonly string[] ImageExtentions = { ".png", ".gif", ".bmp", ".jpeg", ".jpg", ".tiff" };

        private OpenFileDialog dialog = new OpenFileDialog();
        private List<string> selectedPaths = new List<string>();

        /// <summary>
        /// The folder the dialog started in, and after a confirmed choice the folder of the chosen
        /// files.
        /// </summary>
        public string CurrentPath { get; private set; }

        /// <summary>
        /// The files chosen in the last confirmed ShowDialog; empty before that.
        /// </summary>
        public List<string> SelectedPaths
        {
            get { return selectedPaths; }
        }

        public FileDialog(Mode mode, string[] extensions)
            : this(mode, extensions, null)
        {
        }

        public FileDialog(Mode mode, string[] extensions, string currentPath)
        {
            // "*.png;*.gif;..." as a single filter entry, so every listed type shows at once.
            string patterns = string.Join(";", System.Array.ConvertAll(extensions, e => "*" + e));
            dialog.Filter = patterns + "|" + patterns;
            dialog.Multiselect = true;
            dialog.CheckFileExists = true;
            CurrentPath = currentPath;
            if (!string.IsNullOrEmpty(currentPath))
            {
                dialog.InitialDirectory = currentPath;
            }
        }

        public bool? ShowDialog()
        {
            bool? result = dialog.ShowDialog(System.Windows.Application.Current.MainWindow);
            if (result == true)
            {
                selectedPaths.Clear();
                selectedPaths.AddRange(dialog.FileNames);
                if (selectedPaths.Count > 0)
                {
                    CurrentPath = Path.GetDirectoryName(selectedPaths[0]);
                }
            }
            return result;
        }
    }
}
