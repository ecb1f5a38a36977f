/*
 * Looks up string resources in the current WPF application and turns literal backslash-n sequences
 * into real line breaks.
 */
namespace Talretec.PictureStyler.Util
{
    using Talretec.Util;
    using System;
    using System.Windows;

    internal sealed class StringManager
    {
        public static string GetString(string resourceId)
        { 
            string str = Application.Current.Resources[resourceId] as string;
            // A missing key or a non-string resource gives null from the 'as' cast, and callers
            // then get an empty string.
            if (StringUtil.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            return str.Replace("\\n", Environment.NewLine);
        }

        public static string TrimResourceString(string str)
        { 
            str = str.Replace("\\n", Environment.NewLine);
            return str;
        }
    }
}
