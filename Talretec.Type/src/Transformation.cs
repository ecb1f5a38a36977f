/*
 * Holds a shape's pre-rotation rectangle, its rotation angle and two flip flags. Rect and Angle
 * are publicly settable and may be null. The flips can only be set through the private
 * constructor: every factory passes false, and Clone copies them. Clone builds a new instance from
 * the Clone results of Rect and Angle. Equality and the hash combine all four values, with == on
 * Rect and Degree deciding field equality.
 */
namespace Talretec.Type {
    /// <summary>
    /// 図形の変形（位置・大きさ・回転・反転）を表すクラス
    /// </summary>
    /// <remarks>
    /// OOXMLのxfrm（off/ext/rot/flipH/flipV）に相当します。矩形は論理単位です。
    /// 角度がnullの場合は0度として扱われます。値で比較します。
    /// </remarks>
    public sealed class Transformation {
        #region メンバ
        /// <summary>
        /// 回転前の矩形
        /// </summary>
        public Rect Rect {
            // Create() leaves this null, so callers that need a rectangle check it themselves, as
            // TransformUtil does.
            get; set;
        }

        /// <summary>
        /// 回転角度（矩形の中心を軸とする）
        /// </summary>
        public Degree Angle {
            // May be null. Equals compares it with == as it stands and does not substitute 0 for
            // null.
            get; set;
        }

        /// <summary>
        /// 左右反転するかどうか
        /// </summary>
        public bool HFlip {
            // The setter is private and no method here sets it after construction, so it stays as
            // the constructor received it.
            get; private set;
        }

        /// <summary>
        /// 上下反転するかどうか
        /// </summary>
        public bool VFlip {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Transformation(Rect rect, Degree angle, bool hFlip, bool vFlip) {
            // The constructor does no null checks, which is what lets the factories pass null for
            // the rectangle and the angle.
            this.Rect  = rect;
            this.Angle = angle;
            this.HFlip = hFlip;
            this.VFlip = vFlip;
        }

        /// <summary>
        /// 矩形・角度のないインスタンスを生成します。
        /// </summary>
        /// <returns>生成したインスタンス</returns>
        public static Transformation Create() {
            return new Transformation(null, null, false, false);
        }

        /// <summary>
        /// 角度のないインスタンスを生成します。
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <returns>生成したインスタンス</returns>
        public static Transformation Create(Rect rect) {
            return new Transformation(rect, null, false, false);
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="rect">矩形</param>
        /// <param name="angle">回転角度</param>
        /// <returns>生成したインスタンス</returns>
        public static Transformation Create(Rect rect, Degree angle) {
            return new Transformation(rect, angle, false, false);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製（矩形・角度も複製します）</returns>
        public Transformation Clone() {
            // The null guards let an instance made by Create() be cloned without dereferencing a
            // missing rectangle or angle.
            return new Transformation(
                this.Rect == null ? null : this.Rect.Clone(),
                this.Angle == null ? null : this.Angle.Clone(),
                this.HFlip,
                this.VFlip);
        }
        #endregion

        #region 比較

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>等しい場合はtrue</returns>
        public override bool Equals(object obj) {
            // `as` yields null both for a null argument and for an object of another type, so both
            // compare unequal.
            var other = obj as Transformation;
            // ReferenceEquals tests for null without going through the overloaded == and !=
            // operators.
            return !ReferenceEquals(other, null)
                && this.Rect == other.Rect && this.Angle == other.Angle
                && this.HFlip == other.HFlip && this.VFlip == other.VFlip;
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode() {
            // A null field contributes 0. Multiplying by 397 before each XOR makes the hash depend
            // on field order, and overflow wraps in an unchecked context.
            int hash = ReferenceEquals(this.Rect, null) ? 0 : this.Rect.GetHashCode();
            hash = hash * 397 ^ (ReferenceEquals(this.Angle, null) ? 0 : this.Angle.GetHashCode());
            return (hash * 397 ^ this.HFlip.GetHashCode()) * 397 ^ this.VFlip.GetHashCode();
        }

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        public static bool operator ==(Transformation left, Transformation right) {
            // Two nulls are equal and a null left side never equals a non-null right side.
            // Otherwise the comparison defers to Equals.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// 値が異なるかどうかを判定します。
        /// </summary>
        public static bool operator !=(Transformation left, Transformation right) {
            return !(left == right);
        }
        #endregion
    }
}
