namespace Talretec.Type {
    /// <summary>
    /// 2つの値の組を表すクラス
    /// </summary>
    /// <typeparam name="T1">1つ目の値の型</typeparam>
    /// <typeparam name="T2">2つ目の値の型</typeparam>
    public sealed class Pair<T1, T2> {
        #region メンバ
        /// <summary>
        /// 1つ目の値
        /// </summary>
        public T1 Value1 {
            get; private set;
        }

        /// <summary>
        /// 2つ目の値
        /// </summary>
        public T2 Value2 {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Pair(T1 value1, T2 value2) {
            this.Value1 = value1;
            this.Value2 = value2;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="value1">1つ目の値</param>
        /// <param name="value2">2つ目の値</param>
        /// <returns>生成したインスタンス</returns>
        public static Pair<T1, T2> Create(T1 value1, T2 value2) {
            return new Pair<T1, T2>(value1, value2);
        }
        #endregion
    }
}
