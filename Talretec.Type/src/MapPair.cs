namespace Talretec.Type {
    /// <summary>
    /// キーと値の組を表すクラス
    /// </summary>
    /// <typeparam name="K">キーの型</typeparam>
    /// <typeparam name="V">値の型</typeparam>
    public sealed class MapPair<K, V> {
        #region メンバ
        /// <summary>
        /// キー
        /// </summary>
        public K Key {
            get; private set;
        }

        /// <summary>
        /// 値
        /// </summary>
        /// <remarks>
        /// <see cref="Map{K, V}"/>で同じキーに値を設定すると置き換えられます。
        /// </remarks>
        public V Value {
            get; internal set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private MapPair(K key, V value) {
            this.Key   = key;
            this.Value = value;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        /// <returns>生成したインスタンス</returns>
        public static MapPair<K, V> Create(K key, V value) {
            return new MapPair<K, V>(key, value);
        }
        #endregion
    }
}
