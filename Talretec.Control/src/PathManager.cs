using System;
using System.Globalization;
using System.IO;

namespace Talretec.Control
{
    /// <summary>
    /// Folders in which the frame looks for its theme, command, special-command and string files.
    /// Every folder string ends with a directory separator or is empty, because the callers join
    /// the pieces by plain concatenation:
    /// {RootInstalledPath|RootUserDefinedPath}{AppCurrentDirectory}{CultureCurrentDirectory|CultureDefaultDirectory}file.
    /// The installed root is the folder of the program's exe and the app folder is named after the
    /// exe, so a program finds themes.xml, UxXml\, Shortcuts\ and CommandImages\ in {exe name}\
    /// beside its exe, and two programs can share one install folder (AlbumMaker starts
    /// PictureStyler.exe from its own folder); a folder named after the UI culture (e.g. ko-KR\)
    /// inside it may hold localised copies.
    /// </summary>
    public static class PathManager
    {
        private static readonly string separator = Path.DirectorySeparatorChar.ToString();

        /// <summary>
        /// The folder of the running program (its exe), ending with a separator.
        /// </summary>
        public static string RootInstalledPath
        {
            get { return withSeparator(AppDomain.CurrentDomain.BaseDirectory); }
        }

        /// <summary>
        /// The user's own folder: %APPDATA%\TALRETEC\.
        /// </summary>
        public static string RootUserDefinedPath
        {
            get
            {
                string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                return withSeparator(Path.Combine(appData, "TALRETEC"));
            }
        }

        /// <summary>
        /// The sub folder of a root that belongs to the program: {exe name}\.
        /// </summary>
        public static string AppCurrentDirectory
        {
            get { return AppName + separator; }
        }

        /// <summary>
        /// The folder of the current UI culture, e.g. "ko-KR\"; empty for the invariant culture.
        /// </summary>
        public static string CultureCurrentDirectory
        {
            get
            {
                string name = CultureInfo.CurrentUICulture.Name;
                return string.IsNullOrEmpty(name) ? string.Empty : name + separator;
            }
        }

        /// <summary>
        /// The folder of the default culture: the root itself.
        /// </summary>
        public static string CultureDefaultDirectory
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Full path of a commands file named in a &lt;Commands source=".."/&gt; attribute.
        /// </summary>
        public static string CommandFile(string source)
        {
            return findFile(source);
        }

        /// <summary>
        /// Full path of a special-commands file named in a &lt;SpecialCommands source=".."/&gt; attribute.
        /// </summary>
        public static string SpecialCommandFile(string source)
        {
            return findFile(source);
        }

        /// <summary>
        /// Full path of a strings file named in a &lt;Resources source=".."/&gt; attribute.
        /// </summary>
        public static string ResourceFile(string source)
        {
            return findFile(source);
        }

        /// <summary>
        /// The exe name without extension, e.g. "AlbumMaker".
        /// </summary>
        private static string AppName
        {
            get
            {
                string name = AppDomain.CurrentDomain.FriendlyName;
                return Path.GetFileNameWithoutExtension(name);
            }
        }

        /// <summary>
        /// The first existing file in the order themes.xml is searched (user before installed
        /// root, current before default culture); otherwise the path under the installed root and
        /// default culture, which the caller then fails to load quietly.
        /// </summary>
        private static string findFile(string source)
        {
            string[] cultures = { CultureCurrentDirectory, CultureDefaultDirectory };
            string[] roots = { RootUserDefinedPath, RootInstalledPath };
            foreach (string culture in cultures)
            {
                foreach (string root in roots)
                {
                    string path = root + AppCurrentDirectory + culture + source;
                    if (File.Exists(path))
                    {
                        return path;
                    }
                }
            }

            return RootInstalledPath + AppCurrentDirectory + CultureDefaultDirectory + source;
        }

        private static string withSeparator(string folder)
        {
            if (folder.EndsWith(separator, StringComparison.Ordinal) || folder.EndsWith("/", StringComparison.Ordinal))
            {
                return folder;
            }

            return folder + separator;
        }
    }
}
