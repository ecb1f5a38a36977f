/*
 * File system helpers over System.IO's Path, File and Directory. The path methods only transform
 * strings. GetTempName and GetSafePathName produce names, and GetSafePathName checks the disk on
 * every probe. The remaining methods check existence, create and delete folders or files, list
 * files in a fixed order, and set timestamps and attributes. They act on the disk immediately, and
 * exceptions from System.IO propagate to the caller.
 */
namespace Talretec.Util {
    using System;
    using System.IO;
    using Talretec.Type;

    /// <summary>
    /// ファイル・フォルダのパスの操作を提供するクラス
    /// </summary>
    public static class PathUtil {
        #region パス

        /// <summary>
        /// パスを結合します。
        /// </summary>
        /// <param name="path1">前半のパス</param>
        /// <param name="path2">後半のパス</param>
        /// <returns>結合したパス</returns>
        public static string Combine(string path1, string path2) {
            // If path2 is rooted, Path.Combine returns path2 and drops path1.
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// パスから親フォルダのパスを取得します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>親フォルダのパス</returns>
        public static string ParseFolderName(string pathName) {
            // For a root path, Path.GetDirectoryName returns null rather than a folder.
            return Path.GetDirectoryName(pathName);
        }

        /// <summary>
        /// パスから拡張子付きのファイル名を取得します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>ファイル名</returns>
        public static string ParseFileName(string pathName) {
            return Path.GetFileName(pathName);
        }

        /// <summary>
        /// パスから拡張子なしのファイル名を取得します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>拡張子なしのファイル名</returns>
        public static string ParseFileNameWidthoutExtension(string pathName) {
            return Path.GetFileNameWithoutExtension(pathName);
        }

        /// <summary>
        /// パスから先頭のピリオドを含む拡張子を取得します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>拡張子（例：".png"、ない場合は空文字列）</returns>
        public static string GetExt(string pathName) {
            // Only the last extension is returned, so "a.tar.gz" gives ".gz".
            return Path.GetExtension(pathName);
        }

        /// <summary>
        /// 一時フォルダに使う一意の名前を取得します。
        /// </summary>
        /// <returns>パスを含まない名前</returns>
        public static string GetTempName() {
            // The "N" format writes the GUID as 32 hex digits without hyphens, so each call gives
            // "~tmp" followed by 32 characters. Nothing is created on disk.
            return "~tmp" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 既存のファイル・フォルダと重ならないパスを取得します。
        /// </summary>
        /// <param name="pathName">希望するパス</param>
        /// <returns>
        /// 希望するパスが使われていない場合はそのパス、使われている場合は「名前 (n).拡張子」の形の空いているパス
        /// </returns>
        public static string GetSafePathName(string pathName) {
            // A null or empty path is rejected before any disk check.
            Debug.AssertThrow(!string.IsNullOrEmpty(pathName), eErrorCode.InvalidPath);
            // A folder with the same name also blocks the path, so both kinds are checked.
            if (!File.Exists(pathName) && !Directory.Exists(pathName)) {
                return pathName;
            }
            // GetDirectoryName can return null, and an empty folder then makes Combine produce
            // just the new file name.
            string folder = Path.GetDirectoryName(pathName) ?? string.Empty;
            string name   = Path.GetFileNameWithoutExtension(pathName);
            string ext    = Path.GetExtension(pathName);
            // Numbering starts at 2 and has no upper limit. If "report.txt" is taken, the
            // candidates are "report (2).txt", then "report (3).txt". An input of "report (2).txt"
            // yields "report (2) (2).txt".
            for (int i = 2; ; i++) {
                string candidate = Path.Combine(folder, name + " (" + i + ")" + ext);
                if (!File.Exists(candidate) && !Directory.Exists(candidate)) {
                    return candidate;
                }
            }
        }

        /// <summary>
        /// ユーザーのピクチャフォルダのパスを取得します。
        /// </summary>
        /// <returns>ピクチャフォルダのパス</returns>
        /// <remarks>
        /// 環境から取得できない場合は、ユーザーフォルダの下の"Pictures"を返します。
        /// </remarks>
        public static string GetMyPicturesFolderName() {
            // GetFolderPath returns an empty string when the special folder is not available on
            // the system, which triggers the fallback below.
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (string.IsNullOrEmpty(folder)) {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures");
            }
            return folder;
        }
        #endregion

        #region ファイル・フォルダ

        /// <summary>
        /// ファイルが存在するかどうかを判定します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>存在する場合はtrue</returns>
        public static bool ExistsFile(string pathName) {
            return File.Exists(pathName);
        }

        /// <summary>
        /// フォルダが存在するかどうかを判定します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>存在する場合はtrue</returns>
        public static bool ExistsFolder(string pathName) {
            return Directory.Exists(pathName);
        }

        /// <summary>
        /// フォルダを作成します（親フォルダも作成します）。
        /// </summary>
        /// <param name="folder">フォルダのパス</param>
        public static void Create(string folder) {
            // Directory.CreateDirectory creates any missing parent folders and does nothing if the
            // folder already exists.
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// ファイルもしくはフォルダ（中身ごと）を削除します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <returns>削除した場合はtrue、存在しない場合はfalse</returns>
        public static bool Remove(string pathName) {
            // A folder is checked first and deleted recursively with its contents. The method
            // returns false only when neither a folder nor a file exists, and errors thrown by
            // Delete propagate.
            if (Directory.Exists(pathName)) {
                Directory.Delete(pathName, true);
                return true;
            }
            if (File.Exists(pathName)) {
                File.Delete(pathName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// フォルダ内のファイルのパスを集めます。
        /// </summary>
        /// <param name="folder">フォルダのパス</param>
        /// <param name="recursive">サブフォルダも含めるかどうか</param>
        /// <returns>ファイルのパスのリスト（フォルダがない場合は空）</returns>
        public static Talretec.Type.List<string> Collect(string folder, bool recursive) {
            Talretec.Type.List<string> result = Talretec.Type.List<string>.Create();
            // A missing folder gives an empty list instead of the exception Directory.GetFiles
            // would throw.
            if (!Directory.Exists(folder)) {
                return result;
            }
            // The returned entries are paths that start with the given folder. AllDirectories also
            // includes files in every subfolder.
            string[] files = Directory.GetFiles(folder, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            // Directory.GetFiles does not guarantee an order, so an ordinal sort makes the result
            // repeatable and independent of culture. For example, "B.txt" sorts before "a.txt".
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files) {
                result.Add(file);
            }
            return result;
        }

        /// <summary>
        /// ファイルの作成日時を設定します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <param name="date">日付</param>
        public static void SetCreationTime(string pathName, Date date) {
            Debug.AssertThrow(date != null, eErrorCode.ArgumentNull);
            // Any path that is not an existing folder goes to the File branch, where a missing
            // path throws.
            if (Directory.Exists(pathName)) {
                Directory.SetCreationTime(pathName, date.Value);
            } else {
                File.SetCreationTime(pathName, date.Value);
            }
        }

        /// <summary>
        /// ファイルの更新日時を設定します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <param name="date">日付</param>
        public static void SetModifiedTime(string pathName, Date date) {
            Debug.AssertThrow(date != null, eErrorCode.ArgumentNull);
            // This follows the same folder-or-file choice as SetCreationTime but sets the last
            // write time.
            if (Directory.Exists(pathName)) {
                Directory.SetLastWriteTime(pathName, date.Value);
            } else {
                File.SetLastWriteTime(pathName, date.Value);
            }
        }

        /// <summary>
        /// ファイルの読み取り専用・隠し属性を設定します。
        /// </summary>
        /// <param name="pathName">パス</param>
        /// <param name="readOnly">読み取り専用にするかどうか</param>
        /// <param name="hidden">隠しファイルにするかどうか</param>
        public static void SetFileInfo(string pathName, bool readOnly, bool hidden) {
            // The attributes are read, modified and written back so that other flags survive.
            // Archive | ReadOnly with readOnly false and hidden true becomes Archive | Hidden.
            var info = new FileInfo(pathName);
            FileAttributes attributes = info.Attributes;
            attributes = readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly;
            attributes = hidden ? attributes | FileAttributes.Hidden : attributes & ~FileAttributes.Hidden;
            info.Attributes = attributes;
        }
        #endregion
    }
}
