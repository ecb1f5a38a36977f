using System.IO.Compression;

namespace Talretec.Instrument
{
    /// <summary>
    /// Zip 圧縮
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// Zips the contents of a folder into a new file. The folder's files and subfolders sit at
        /// the root of the archive (no base folder entry), deflated, with '/' in entry names.
        /// </summary>
        /// <param name="zipPathName">
        /// The zip file to create. It must not exist yet.
        /// </param>
        /// <param name="folderPath">
        /// The folder whose contents are zipped.
        /// </param>
        public static void ZipFolder(string zipPathName, string folderPath)
        {
            ZipFile.CreateFromDirectory(folderPath, zipPathName, CompressionLevel.Optimal, false);
        }
    }
}
