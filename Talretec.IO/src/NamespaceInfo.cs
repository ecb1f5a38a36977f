namespace Talretec.IO {
    using Talretec.Type;

    /// <summary>
    /// XML出力時の名前空間の情報を保持するクラス
    /// </summary>
    public sealed class NamespaceInfo {
        #region メンバ
        /// <summary>
        /// 名前空間の接頭子
        /// </summary>
        private readonly string prefix;
        /// <summary>
        /// 名前空間
        /// </summary>
        private readonly string val;

        /// <summary>
        /// 名前空間の接頭子
        /// </summary>
        public string Prefix {
            get { return this.prefix; }
        }

        /// <summary>
        /// 名前空間
        /// </summary>
        public string Value {
            get { return this.val; }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="prefix">接頭子</param>
        /// <param name="value">名前空間</param>
        private NamespaceInfo(string prefix, string value) {
            // An empty prefix is rejected because the writer emits each entry as an xmlns:prefix
            // declaration on the root element, so every entry must have a real prefix.
            Debug.AssertThrow(prefix != null && prefix != "", eErrorCode.InvalidArgument);
            // An empty value is accepted here; only null is refused.
            Debug.AssertThrow(value != null, eErrorCode.ArgumentNull);

            this.prefix = prefix;
            this.val    = value;
        }

        /// <summary>
        /// インスタンスを生成
        /// </summary>
        /// <param name="prefix">接頭子</param>
        /// <param name="value">名前空間</param>
        /// <returns>インスタンス</returns>
        public static NamespaceInfo Create(string prefix, string value) {
            // Only this factory constructs instances, so every NamespaceInfo has passed both
            // checks above.
            return new NamespaceInfo(prefix, value);
        }
        #endregion
    }
}
