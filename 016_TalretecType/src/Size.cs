namespace Talretec.Type {
    /// <summary>
    /// 整数の大きさを表すクラス
    /// </summary>
    /// <remarks>
    /// ピクセルもしくは論理単位の幅・高さを保持します。値で比較します。
    /// </remarks>
    public sealed class Size {
        #region メンバ
        /// <summary>
        /// 幅
        /// </summary>
        public int CX {
            get; private set;
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public int CY {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cx">幅</param>
        /// <param name="cy">高さ</param>
        private Size(int cx, int cy) {
            this.CX = cx;
            this.CY = cy;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="cx">幅</param>
        /// <param name="cy">高さ</param>
        /// <returns>生成したインスタンス</returns>
        public static Size Create(int cx, int cy) {
            return new Size(cx, cy);
        }
        #endregion

        #region 比較

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>等しい場合はtrue</returns>
        public override bool Equals(object obj) {
            var other = obj as Size;
            return !ReferenceEquals(other, null) && this.CX == other.CX && this.CY == other.CY;
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode() {
            return this.CX * 397 ^ this.CY;
        }

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        public static bool operator ==(Size left, Size right) {
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// 値が異なるかどうかを判定します。
        /// </summary>
        public static bool operator !=(Size left, Size right) {
            return !(left == right);
        }
        #endregion
    }
}
