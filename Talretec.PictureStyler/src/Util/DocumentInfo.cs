/*
 * Holds the app's per-user settings locations and reads and edits the link file at
 * PictureStyler.LinkFilePath. The static constructor sets SavePath to a folder under the roaming
 * application data folder and SetupPath to Setup.xml inside it, then creates the folder if it is
 * missing. The link file is plain text read with Encoding.Default, one entry per line, with fields
 * split by '|'.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;

using Talretec.Util;

using Talretec.PictureStyler.App;

namespace Talretec.PictureStyler.Util
{
	sealed class DocumentInfo
	{
		public static readonly string SavePath;
		public static readonly string SetupPath;

		static XmlWriterSettings settings;

		static DocumentInfo()
		{
			SavePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TALRETEC\\Utils\\PictureStyler";
			SetupPath = SavePath + "\\Setup.xml";
			settings = new XmlWriterSettings();

			CheckSavePath();
		}

		/// <summary>
		/// Each read sets Indent and NewLineChars on the single shared settings object and returns
		/// that same object, so changes one caller makes are seen by later callers.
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

		/// <summary>
		/// Returns true when the folder exists or was created, and false if creation threw. The
		/// static constructor ignores the result.
		/// </summary>
		public static bool CheckSavePath()
		{
			if (!Directory.Exists(SavePath))
			{
                try
                {
                    Directory.CreateDirectory(SavePath);
                }
                catch (Exception)
                {
                    return false;
                }
			}

            return true;
		}

        /// <summary>
        /// Maps the first field of each line to the third, and the first line wins for a repeated
        /// key. For example, the line a|0|b gives a -&gt; b. Returns null, not an empty map, when
        /// the file is missing.
        /// </summary>
        public static Dictionary<string, string> GetLinkData()
        {
            Dictionary<string, string> linkData = new Dictionary<string, string>();

            if (!File.Exists(App.PictureStyler.LinkFilePath))
            {
                return null;
            }

            string line = string.Empty;
            string key = string.Empty;
            string value = string.Empty;

            using (StreamReader sr =
                new StreamReader(App.PictureStyler.LinkFilePath, Encoding.Default))
            {
                while (sr.Peek() >= 0)
                {
                    line = sr.ReadLine();

                    key = line.Split('|')[0];
                    value = line.Split('|')[2];

                    if (!linkData.ContainsKey(key))
                    {
                        linkData.Add(key, value);
                    }
                }
                sr.Close();
            }

            return linkData;
        }

        public static void SaveLinkData(string path, string copyPath)
        {
            string link = File.ReadAllText(App.PictureStyler.LinkFilePath, Encoding.Default);
            // Replaces the text from the first occurrence of path up to the character before the
            // next line feed with copyPath; on a last line without a line feed it runs to the end
            // of the text. Doubled backslashes in path are collapsed first so it matches the
            // file's text.
            int start = link.IndexOf(path.Replace("\\\\", "\\"));
            int newLine = link.IndexOf('\n', start);
            int end = (newLine < 0 ? link.Length : newLine) - 1;

            link = link.Remove(start, end - start + 1);
            link = link.Insert(start, copyPath);
            File.WriteAllText(App.PictureStyler.LinkFilePath, link, Encoding.Default);
        }

        public static void UpdateLinkDataFlag(string path)
        {
            string link = File.ReadAllText(App.PictureStyler.LinkFilePath, Encoding.Default);
            int start = link.IndexOf(path.Replace("\\\\", "\\"));

            // The flag sits two characters before the path, past the separating '|', so for
            // key|0|path the 0 becomes 1; any other flag is left unchanged and the file is
            // rewritten either way.
            start -= 2;

            if (link[start] == '0')
            {
                link = link.Remove(start, 1);
                link = link.Insert(start, "1");
            }
            File.WriteAllText(App.PictureStyler.LinkFilePath, link, Encoding.Default);
        }
    }
}
