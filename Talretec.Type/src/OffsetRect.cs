/*
 * Holds four edge offsets as an immutable value, set only by the private constructor through
 * Create and Clone. Equals compares all four offsets and GetHashCode mixes the same four. The ==
 * and != operators route through Equals, so separately created instances with equal offsets
 * compare equal and hash alike.
 */
namespace Talretec.Type {
    /// <summary>
    /// 基準となる矩形の各辺からの内側へのオフセットを表すクラス
    /// </summary>
    /// <remarks>
    /// 各値は基準矩形の幅・高さに対する比率です（OOXMLのsrcRect・fillRectのl/t/r/bと同じ）。
    /// 0から1の範囲外の値も保持できます。値で比較します。
    /// </remarks>
    public sealed class OffsetRect {
        #region メンバ
        /// <summary>
        /// 左辺からのオフセット
        /// </summary>
        public float? Left {
            // The setters are private and only the constructor assigns them, so an instance's hash
            // code never changes after it is created.
            get; private set;
        }

        /// <summary>
        /// 上辺からのオフセット
        /// </summary>
        public float? Top {
            get; private set;
        }

        /// <summary>
        /// 右辺からのオフセット
        /// </summary>
        public float? Right {
            get; private set;
        }

        /// <summary>
        /// 下辺からのオフセット
        /// </summary>
        public float? Bottom {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private OffsetRect(float? left, float? top, float? right, float? bottom) {
            this.Left   = left;
            this.Top    = top;
            this.Right  = right;
            this.Bottom = bottom;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="left">左辺からのオフセット</param>
        /// <param name="top">上辺からのオフセット</param>
        /// <param name="right">右辺からのオフセット</param>
        /// <param name="bottom">下辺からのオフセット</param>
        /// <returns>生成したインスタンス</returns>
        public static OffsetRect Create(float left, float top, float right, float bottom) {
            // The floats widen to float?, so an instance made by Create carries a value in each of
            // the four offsets.
            return new OffsetRect(left, top, right, bottom);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製</returns>
        public OffsetRect Clone() {
            return new OffsetRect(this.Left, this.Top, this.Right, this.Bottom);
        }
        #endregion

        #region 比較

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>等しい場合はtrue</returns>
        public override bool Equals(object obj) {
            // The as cast gives null for a null argument or a different type, which then yields
            // false.
            var other = obj as OffsetRect;
            return !ReferenceEquals(other, null)
                && this.Left == other.Left && this.Top == other.Top
                && this.Right == other.Right && this.Bottom == other.Bottom;
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode() {
            // Each step multiplies by 397 and XORs in the next offset's hash. A null offset hashes
            // to 0, and overflow wraps in the default unchecked context.
            return ((this.Left.GetHashCode() * 397 ^ this.Top.GetHashCode()) * 397
                ^ this.Right.GetHashCode()) * 397 ^ this.Bottom.GetHashCode();
        }

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        public static bool operator ==(OffsetRect left, OffsetRect right) {
            // ReferenceEquals is used for the null checks because testing with == here would call
            // this operator again. Two nulls are equal, while a null left operand with a non-null
            // right one is not.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// 値が異なるかどうかを判定します。
        /// </summary>
        public static bool operator !=(OffsetRect left, OffsetRect right) {
            return !(left == right);
        }
        #endregion
    }
}
