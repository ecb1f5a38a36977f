/*
 * Keeps key-value pairs in insertion order by holding each MapPair twice: once in the pairs list,
 * which fixes the enumeration order, and once in the index dictionary, which gives lookup by key.
 * Both collections share the same MapPair objects, so when the indexer's setter changes a value
 * through the index, the list sees the change too. Adding and removing touch both collections, so
 * they hold the same pairs.
 */
namespace Talretec.Type {
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// キーと値の組を追加した順に保持するマップクラス
    /// </summary>
    /// <typeparam name="K">キーの型</typeparam>
    /// <typeparam name="V">値の型</typeparam>
    /// <remarks>
    /// 存在しないキーを取得すると既定値（参照型ではnull）を返します。
    /// 列挙は<see cref="MapPair{K, V}"/>を追加した順に返します。
    /// </remarks>
    public sealed class Map<K, V> : IEnumerable<MapPair<K, V>> {
        #region メンバ
        /// <summary>
        /// 追加した順の組
        /// </summary>
        private readonly System.Collections.Generic.List<MapPair<K, V>> pairs = new System.Collections.Generic.List<MapPair<K, V>>();
        /// <summary>
        /// キーから組への索引
        /// </summary>
        private readonly Dictionary<K, MapPair<K, V>> index = new Dictionary<K, MapPair<K, V>>();

        /// <summary>
        /// 組の数
        /// </summary>
        public int Count {
            get { return this.pairs.Count; }
        }

        /// <summary>
        /// キーに対応する値
        /// </summary>
        /// <param name="key">キー</param>
        /// <remarks>
        /// 取得時、キーが存在しない場合は既定値を返します。
        /// 設定時、キーが存在する場合は値を置き換え、存在しない場合は末尾に追加します。
        /// </remarks>
        public V this[K key] {
            get {
                MapPair<K, V> pair;
                // A missing key yields default(V), so a stored null or zero looks the same as an
                // absent key; call ContainsKey to tell them apart.
                return this.index.TryGetValue(key, out pair) ? pair.Value : default(V);
            }
            set {
                MapPair<K, V> pair;
                if (this.index.TryGetValue(key, out pair)) {
                    // Replacing the value in place keeps the pair at its original position.
                    // Because the list itself does not change, this is allowed even while a
                    // foreach over the map is running.
                    pair.Value = value;
                } else {
                    pair = MapPair<K, V>.Create(key, value);
                    this.pairs.Add(pair);
                    this.index.Add(key, pair);
                }
            }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Map() {
        }

        /// <summary>
        /// 空のインスタンスを生成します。
        /// </summary>
        /// <returns>生成したインスタンス</returns>
        public static Map<K, V> Create() {
            return new Map<K, V>();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// キーが存在するかどうかを判定します。
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>存在する場合はtrue</returns>
        public bool ContainsKey(K key) {
            return this.index.ContainsKey(key);
        }

        /// <summary>
        /// キーの組を取り除きます。
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns>取り除いた場合はtrue</returns>
        public bool Remove(K key) {
            MapPair<K, V> pair;
            if (!this.index.TryGetValue(key, out pair)) {
                return false;
            }
            // The list removal finds the pair by reference, since MapPair has no Equals override,
            // and its cost grows with the number of pairs.
            this.index.Remove(key);
            this.pairs.Remove(pair);
            return true;
        }

        /// <summary>
        /// 追加した順の列挙子を取得します。
        /// </summary>
        /// <returns>列挙子</returns>
        public IEnumerator<MapPair<K, V>> GetEnumerator() {
            // Adding a new key or calling Remove during enumeration invalidates this list
            // enumerator.
            return this.pairs.GetEnumerator();
        }

        /// <summary>
        /// 追加した順の列挙子を取得します。
        /// </summary>
        /// <returns>列挙子</returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }
        #endregion
    }
}
