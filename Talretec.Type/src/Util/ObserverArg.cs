namespace Talretec.Util {
    /// <summary>
    /// 変更の通知の内容を表すクラス
    /// </summary>
    public sealed class ObserverArg {
        #region メンバ
        /// <summary>
        /// 変更の名前（例："Transformation"、"Pixels"）
        /// </summary>
        public string Name {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">変更の名前</param>
        internal ObserverArg(string name) {
            this.Name = name;
        }
        #endregion
    }
}
