/*
 * Holds the storage folders and document paths, plus the link file helpers shared with an external
 * program. The static constructor fixes three folders under the user's roaming application-data
 * folder and tries to create them; each document path points into the temp folder instead of the
 * main one while AlbumMaker.IsLorviBexMode is set. SaveLinkData and GetLinkData use the same
 * pipe-separated line format.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using Talretec.AlbumMaker.DataLogic;
using System.Text;

namespace Talretec.AlbumMaker.Filter
{

    #region DocumentInfo
    // DocumentInfo : Document 설정 클래스
    internal sealed class DocumentInfo
    {
        /// <summary>
        /// Main data folder; it has no trailing separator, so the file path properties add one
        /// before each file name.
        /// </summary>
        public static readonly string SaveDir;
        public static readonly string TempSaveDir;
        /// <summary>
        /// Unlike the other folders this ends with a separator, so link file names are appended
        /// directly.
        /// </summary>
        public static readonly string LinkFileDir;

        public static string SetupFilePath
        {
            get
            {
                // The flag is read on each access, so the path follows its current value.
                return App.AlbumMaker.IsLorviBexMode
                    ? TempSaveDir + "\\Setup.xml"
                    : SaveDir + "\\Setup.xml";
            }
        }

        public static string CatalogFilePath
        {
            get
            {
                return App.AlbumMaker.IsLorviBexMode
                    ? TempSaveDir + "\\Catalog.xml"
                    : SaveDir + "\\Catalog.xml";
            }
        }

        public static string AlbumFilePath
        {
            get
            {
                return App.AlbumMaker.IsLorviBexMode
                    ? TempSaveDir + "\\Album.xml"
                    : SaveDir + "\\Album.xml";
            }
        }

        public static string LayoutFilePath
        {
            get
            {
                return App.AlbumMaker.IsLorviBexMode
                    ? TempSaveDir + "\\Layout.xml"
                    : SaveDir + "\\Layout.xml";
            }
        }

        static XmlWriterSettings settings;
        static DocumentInfo()
        {
            SaveDir             = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\AlbumMaker"     ;
            TempSaveDir         = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\AlbumMaker\Temp";
            LinkFileDir         = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TALRETEC\Utils\Temp\"           ;

            settings = new XmlWriterSettings();

            CheckSavePath();
        }

        #region Save한 XML 세팅 내용
        /// <summary>
        /// One shared settings object is returned to every caller, with Indent and NewLineChars set
        /// again on each access.
        /// </summary>
        public static XmlWriterSettings WriterSettings
        {
            get
            {
                settings.Indent = true;
                settings.NewLineChars = Environment.NewLine;
                return settings;
            }
        }
        #endregion

        /// <summary>
        /// Creates each missing folder in turn and returns false at the first one that fails,
        /// leaving any later folders uncreated; true means all three exist.
        /// </summary>
        public static bool CheckSavePath()
        {
            if (!Directory.Exists(SaveDir))
            {
                try
                {
                    Directory.CreateDirectory(SaveDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            if (!Directory.Exists(TempSaveDir))
            {
                try
                {
                    Directory.CreateDirectory(TempSaveDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            if (!Directory.Exists(LinkFileDir))
            {
                try
                {
                    Directory.CreateDirectory(LinkFileDir);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 라이브러리나 앨범폴더 리프레쉬 해야 하는 id리스트 구하기
        /// </summary>
        public static Dictionary<string, string> GetLinkData(string linkFileName)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            string filePath = LinkFileDir +  linkFileName;
            // A missing file yields null, not an empty dictionary.
            if (!File.Exists(filePath))
            {
                return null;
            }

            string one = string.Empty;
            string id = string.Empty;
            string path = string.Empty;
            string check = string.Empty;

            using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
            {
                // Each line has the form id|flag|path; only lines whose middle field is "1" are
                // kept, and the first line for an id wins. For example "a1|1|D:\p.jpg" maps a1 to
                // D:\p.jpg, while "a1|0|D:\p.jpg" is skipped.
                while (sr.Peek() >= 0)
                {
                    one = sr.ReadLine();
                    id = one.Split('|')[0];
                    check = one.Split('|')[1];
                    path = one.Split('|')[2];

                    if (!dict.ContainsKey(id) && "1".Equals(check))
                    {
                        dict.Add(id, path);
                    }
                }
                sr.Close();
            }

            // The link file is deleted once read, so a second call with the same name returns
            // null.
            File.Delete(filePath);
            return dict;
        }

        public static void SaveLinkData(string linkFileName, IList<string> ids)
        {
            using (StreamWriter sw = new StreamWriter(LinkFileDir + linkFileName, false, Encoding.Default))
            {
                string path = string.Empty;
                foreach (string id in ids)
                {
                    path = CatalogTransaction.Instance.GetImagePath(id);
                    // Every id is written with the flag 0, so GetLinkData returns none of these
                    // lines unless that field has been changed to 1; Encoding.Default matches the
                    // encoding GetLinkData reads with.
                    sw.WriteLine(id + "|0|" + path);
                }
                sw.Close();
            }
        }


    }
}
    #endregion
