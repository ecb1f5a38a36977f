namespace Talretec.Util {
    using Talretec.Type;

    /// <summary>
    /// 文字列の操作を提供するクラス
    /// </summary>
    public static class StringUtil {
        #region メソッド

        /// <summary>
        /// 文字列がnullもしくは空かどうかを判定します。
        /// </summary>
        /// <param name="value">文字列</param>
        /// <returns>nullもしくは空の場合はtrue</returns>
        public static bool IsNullOrEmpty(string value) {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 文字列が指定した文字列を含むかどうかを判定します。
        /// </summary>
        /// <param name="value">文字列</param>
        /// <param name="part">含まれるか調べる文字列</param>
        /// <returns>含む場合はtrue（nullの場合はfalse）</returns>
        public static bool Contains(string value, string part) {
            return value != null && part != null && value.Contains(part);
        }

        /// <summary>
        /// 文字列の先頭から指定した数の文字を取り除きます。
        /// </summary>
        /// <param name="value">文字列</param>
        /// <param name="count">取り除く文字数</param>
        /// <returns>取り除いた文字列（文字数が長さ以上の場合は空文字列）</returns>
        public static string TrimLeft(string value, int count) {
            Debug.AssertThrow(value != null && 0 <= count, eErrorCode.InvalidArgument);
            return count < value.Length ? value.Substring(count) : string.Empty;
        }
        #endregion
    }
}
