namespace Talretec.IO {
    using Talretec.Type;

    /// <summary>
    /// 属性の情報、もしくはそれを含んだ出力情報を保持するクラス
    /// </summary>
    public sealed class Attrib {
        #region メンバ
        /// <summary>
        /// 名前空間の接頭子
        /// </summary>
        private readonly string prefix;
        /// <summary>
        /// 属性名
        /// </summary>
        private readonly string name;
        /// <summary>
        /// 属性値
        /// </summary>
        private readonly string val;

        /// <summary>
        /// 名前空間の接頭子
        /// </summary>
        public string Prefix {
            get { return this.prefix; }
        }

        /// <summary>
        /// 属性名
        /// </summary>
        public string Name {
            get { return this.name; }
        }

        /// <summary>
        /// 属性値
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
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        private Attrib(string prefix, string name, string value) {
            // Only the name must be non-empty; the prefix is not checked, so null, empty or
            // unregistered prefixes reach the writer unchanged.
            Debug.AssertThrow(name != null && name != "", eErrorCode.InvalidArgument);
            Debug.AssertThrow(value != null, eErrorCode.ArgumentNull);

            // A null prefix means the attribute is written without a namespace; any other prefix
            // is later looked up in the writer's registered namespaces.
            this.prefix = prefix;
            this.name   = name;
            this.val    = value;
        }

        /// <summary>
        /// インスタンスを生成
        /// </summary>
        /// <param name="prefix">接頭子</param>
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        /// <returns>インスタンス</returns>
        public static Attrib Create(string prefix, string name, string value) {
            return new Attrib(prefix, name, value);
        }

        /// <summary>
        /// インスタンスを生成
        /// </summary>
        /// <param name="name">属性名</param>
        /// <param name="value">属性値</param>
        /// <returns>インスタンス</returns>
        public static Attrib Create(string name, string value) {
            // Same as the three-argument overload with a null prefix, so the attribute carries no
            // namespace.
            return new Attrib(null, name, value);
        }
        #endregion
    }
}
