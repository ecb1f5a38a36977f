/*
 * Reads strings from the application's resources, turning each two-character \n sequence into the
 * platform newline.
 */
using System;

using Talretec.Util;
using Talretec.Type;

namespace Talretec.AlbumMaker.Manager
{
    internal sealed class StringManager
    {
        #region Members

        public static string GetString(string resourceId)
        {
            string value = System.Windows.Application.Current.Resources[resourceId] as string;
            // A missing key or a non-string resource yields an empty string instead of null.
            if (StringUtil.IsNullOrEmpty(value))
                return string.Empty;

            return value.Replace(@"\n", Environment.NewLine);
        }

        public static string TrimResourceString(string str)
        {
            str = str.Replace(@"\n", Environment.NewLine);
            return str;
        }
        #endregion
    }
}
