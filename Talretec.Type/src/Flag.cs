/*
 * A set of enum values used as flags and switched through the indexer: setting true adds the
 * value, setting false removes it, and reading reports whether it is present. Instances start
 * empty from Create.
 */
namespace Talretec.Type {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// 列挙値のフラグの集合を表すクラス
    /// </summary>
    /// <typeparam name="T">フラグの列挙型</typeparam>
    public sealed class Flag<T> where T : struct, Enum {
        #region メンバ
        /// <summary>
        /// 立っているフラグ
        /// </summary>
        private readonly HashSet<T> flags = new HashSet<T>();

        /// <summary>
        /// フラグが立っているかどうか
        /// </summary>
        /// <param name="flag">フラグ</param>
        public bool this[T flag] {
            get { return this.flags.Contains(flag); }
            set {
                // Adding a value that is already set, or removing one that is not, changes
                // nothing, because the HashSet ignores duplicates and missing items.
                if (value) {
                    this.flags.Add(flag);
                } else {
                    this.flags.Remove(flag);
                }
            }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Flag() {
        }

        /// <summary>
        /// フラグが立っていないインスタンスを生成します。
        /// </summary>
        /// <returns>生成したインスタンス</returns>
        public static Flag<T> Create() {
            return new Flag<T>();
        }
        #endregion
    }
}
