namespace Talretec.Type {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 要素を順に保持するリストクラス
    /// </summary>
    /// <typeparam name="T">要素の型</typeparam>
    /// <remarks>
    /// <see cref="Dispose"/>は、IDisposableを実装する要素をすべて破棄してからリストを空にします。
    /// <see cref="Clear"/>は要素を破棄せずに取り除きます。
    /// </remarks>
    public sealed class List<T> : IDisposable {
        #region メンバ
        /// <summary>
        /// 要素
        /// </summary>
        private readonly System.Collections.Generic.List<T> items;

        /// <summary>
        /// 要素数
        /// </summary>
        public int Count {
            get { return this.items.Count; }
        }

        /// <summary>
        /// 指定した位置の要素
        /// </summary>
        /// <param name="index">位置</param>
        public T this[int index] {
            get {
                Debug.AssertThrow(0 <= index && index < this.items.Count, eErrorCode.OutOfRange);
                return this.items[index];
            }
            set {
                Debug.AssertThrow(0 <= index && index < this.items.Count, eErrorCode.OutOfRange);
                this.items[index] = value;
            }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="items">要素</param>
        private List(System.Collections.Generic.List<T> items) {
            this.items = items;
        }

        /// <summary>
        /// 空のインスタンスを生成します。
        /// </summary>
        /// <returns>生成したインスタンス</returns>
        public static List<T> Create() {
            return new List<T>(new System.Collections.Generic.List<T>());
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>同じ要素を持つ別のリスト（要素自体は複製しません）</returns>
        public List<T> Clone() {
            return new List<T>(new System.Collections.Generic.List<T>(this.items));
        }

        /// <summary>
        /// IDisposableを実装する要素をすべて破棄し、リストを空にします。
        /// </summary>
        public void Dispose() {
            foreach (var item in this.items.ToArray()) {
                var disposable = item as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            this.items.Clear();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 末尾に要素を追加します。
        /// </summary>
        /// <param name="item">要素</param>
        public void Add(T item) {
            this.items.Add(item);
        }

        /// <summary>
        /// 指定した位置に要素を挿入します。
        /// </summary>
        /// <param name="index">位置</param>
        /// <param name="item">要素</param>
        public void Insert(int index, T item) {
            Debug.AssertThrow(0 <= index && index <= this.items.Count, eErrorCode.OutOfRange);
            this.items.Insert(index, item);
        }

        /// <summary>
        /// 要素を取り除きます。
        /// </summary>
        /// <param name="item">要素</param>
        /// <returns>取り除いた場合はtrue</returns>
        public bool Remove(T item) {
            return this.items.Remove(item);
        }

        /// <summary>
        /// 指定した位置の要素を取り除きます。
        /// </summary>
        /// <param name="index">位置</param>
        public void RemoveAt(int index) {
            Debug.AssertThrow(0 <= index && index < this.items.Count, eErrorCode.OutOfRange);
            this.items.RemoveAt(index);
        }

        /// <summary>
        /// 要素の位置を取得します。
        /// </summary>
        /// <param name="item">要素</param>
        /// <returns>位置（見つからない場合は-1）</returns>
        public int IndexOf(T item) {
            return this.items.IndexOf(item);
        }

        /// <summary>
        /// 要素を破棄せずにすべて取り除きます。
        /// </summary>
        public void Clear() {
            this.items.Clear();
        }

        /// <summary>
        /// 要素を昇順に並べ替えます。
        /// </summary>
        public void Sort() {
            this.items.Sort();
        }

        /// <summary>
        /// 列挙子を取得します。
        /// </summary>
        /// <returns>列挙子</returns>
        public IEnumerator<T> GetEnumerator() {
            return this.items.GetEnumerator();
        }
        #endregion
    }
}
