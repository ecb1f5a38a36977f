/*
 * Static helpers for sorting directories and for reading dates, names, tags and labels of images
 * and albums. Dates come from directory or file write times or from the image's EXIF data, and
 * album labels come from AlbumTransaction.
 */
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Model;
using Talretec.Instrument;
using Talretec.Type;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;

namespace Talretec.AlbumMaker.Util
{
    internal class DataUtil
    {
        #region [ Comparer ]

        /// <summary>
        /// Sorts by "DateImageTaken" using the directory's last write time, or by "ItemName" using
        /// the final path segment. Any other PropertyName returns null. The query is deferred, so
        /// dates are read when the result is enumerated.
        /// </summary>
        public static IEnumerable<string> SortDirectories(SortDescription sortDesc, IEnumerable<string> directories)
        {
            Debug.AssertThrow(true, eErrorCode.NullReference);
            Debug.AssertThrow(directories != null, eErrorCode.NullReference);

            IEnumerable<string> sorts = null;
            if (sortDesc.PropertyName.Equals("DateImageTaken"))
            {
                if (sortDesc.Direction == ListSortDirection.Ascending)
                {
                    sorts = directories.OrderBy(directory => GetDirectoryDate(directory));
                }
                else
                {
                    sorts = directories.OrderByDescending(directory => GetDirectoryDate(directory));
                }
            }
            else if (sortDesc.PropertyName.Equals("ItemName"))
            {
                if (sortDesc.Direction == ListSortDirection.Ascending)
                {
                    // GetFileName yields the last segment, so "C:\A\B" sorts by "B".
                    // Siblings therefore compare by their own folder names.
                    sorts = directories.OrderBy(directory => Path.GetFileName(directory));
                }
                else
                {
                    sorts = directories.OrderByDescending(directory => Path.GetFileName(directory));
                }
            }

            return sorts;
        }

        #endregion

        #region [ Get value of image object ]

        /// <summary>
        /// Uses the directory's last write time, not any date inside its images.
        /// </summary>
        public static DateTime GetDirectoryDate(string path)
        {
            Debug.AssertThrow(false == StringUtil.IsNullOrEmpty(path), eErrorCode.NullReference);

            var dir = new DirectoryInfo(path);
            return dir.LastWriteTime;
        }

        public static DateTime GetDateImageTaken(Image image)
        {
            Debug.AssertThrow(image != null, eErrorCode.NullReference);
            return GetDateImageTaken(image.Path);
        }

        /// <summary>
        /// A missing file yields the current time. Otherwise the EXIF taken date is used, falling
        /// back to the file's last write time when EXIF has none.
        /// </summary>
        public static DateTime GetDateImageTaken(string path)
        {
            Debug.AssertThrow(false == StringUtil.IsNullOrEmpty(path), eErrorCode.NullReference);
            if (!File.Exists(path))
            {
                return DateTime.Now;
            }

            var exifInfo = new ExifInfo(new Uri(path));
            DateTime dt = new System.DateTime();

            if (exifInfo.DateImageTaken == null)
            {
                var fileInfo = new FileInfo(path);
                dt = fileInfo.LastWriteTime;
            }
            else
            {
                dt = exifInfo.DateImageTaken.Value;
            }
            return dt;
        }

        public static string GetFileName(Image image, bool includeExtension)
        {
            // LastIndexOf returns -1 when there is no backslash, so the +1 keeps the whole string.
            string path = image.Path.Substring(image.Path.LastIndexOf(@"\") + 1);
            if (includeExtension)
            {
                return path;
            }
            else
            {
                // Only the part after the last dot is removed. For example, "a.b.jpg" becomes
                // "a.b", and a name with no dot is returned as is.
                int dotIndex = path.LastIndexOf('.');
                return dotIndex < 0 ? path : path.Substring(0, dotIndex);
            }
        }

        /// <summary>
        /// Joins the tags with ", ". For example, tags "sea" and "sky" give "sea, sky"; an empty
        /// tag list gives an empty string.
        /// </summary>
        public static string GetFullTagString(Image image)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string tag in image.Tags)
            {
                // The separator is left off for any tag equal to the last tag in the list.
                if (tag.Equals(image.Tags[image.Tags.Count - 1]))
                {
                    builder.Append(tag);
                }
                else
                {
                    builder.Append(tag + ", ");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Formats the album name followed by its image count in parentheses, as in "Trip (12)".
        /// </summary>
        public static string GetAlbumLabel(string albumId)
        {
            return AlbumTransaction.Instance.GetAlbumName(albumId) + " (" + AlbumTransaction.Instance.GetImageCount(albumId) + ")";
        }
        #endregion
    }
}
