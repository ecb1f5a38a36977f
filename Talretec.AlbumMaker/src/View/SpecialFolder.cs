/*
 * Resolves a shell special folder path for a CSIDL value through the native SHGetFolderPath call,
 * returning null when the call fails.
 */
using System;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;

namespace Talretec.AlbumMaker.View
{
    public static class SpecialFolder
    {
        [DllImport("shfolder.dll", CharSet = CharSet.Unicode)]
        private static extern int SHGetFolderPath(IntPtr owner, int folder, IntPtr token, int flags, StringBuilder path);

        public static string GetSpecialFolder(SpecialFolderCSIDL csidl)
        {
            // 260 characters matches the Windows MAX_PATH limit the call expects for its output
            // buffer.
            StringBuilder strPath = new StringBuilder(260);
            int status = SHGetFolderPath(IntPtr.Zero, (int)csidl, IntPtr.Zero, 0, strPath);

            if (status != 0)
                return null;

            return strPath.ToString();
        }
    }
}
