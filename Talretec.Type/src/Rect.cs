/*
 * Holds an integer rectangle as a mutable position and size, and computes its corner and center
 * points on each read. Equality and hashing compare all four values, so changing X, Y, Width or
 * Height on an instance used as a key in a hashed collection leaves it under a stale hash.
 * Normalize moves the origin so that a negative width or height becomes positive while the covered
 * span stays the same.
 */
namespace Talretec.Type {
    /// <summary>
    /// 整数の矩形を表すクラス
    /// </summary>
    /// <remarks>
    /// 論理単位の位置と大きさを保持します。幅・高さが負の場合は反転を表します。値で比較します。
    /// </remarks>
    public sealed class Rect {
        #region メンバ
        /// <summary>
        /// 左上のX座標
        /// </summary>
        public int X {
            get; set;
        }

        /// <summary>
        /// 左上のY座標
        /// </summary>
        public int Y {
            get; set;
        }

        /// <summary>
        /// 幅
        /// </summary>
        public int Width {
            get; set;
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public int Height {
            get; set;
        }

        /// <summary>
        /// 中心の座標
        /// </summary>
        public Point Center {
            // Integer division truncates toward zero: X 0 with Width 5 gives a center X of 2, and
            // X 12 with Width -5 gives 12 + (-2) = 10.
            get { return Point.Create(this.X + this.Width / 2, this.Y + this.Height / 2); }
        }

        /// <summary>
        /// 左上の座標
        /// </summary>
        public Point LeftTop {
            get { return Point.Create(this.X, this.Y); }
        }

        /// <summary>
        /// 右上の座標
        /// </summary>
        public Point RightTop {
            // With a negative width this point lies left of LeftTop. Each corner property builds a
            // new Point, so the result is a snapshot that later changes to the rectangle do not
            // affect.
            get { return Point.Create(this.X + this.Width, this.Y); }
        }

        /// <summary>
        /// 左下の座標
        /// </summary>
        public Point LeftBottom {
            get { return Point.Create(this.X, this.Y + this.Height); }
        }

        /// <summary>
        /// 右下の座標
        /// </summary>
        public Point RightBottom {
            get { return Point.Create(this.X + this.Width, this.Y + this.Height); }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Rect(int x, int y, int width, int height) {
            this.X      = x;
            this.Y      = y;
            this.Width  = width;
            this.Height = height;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="x">左上のX座標</param>
        /// <param name="y">左上のY座標</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <returns>生成したインスタンス</returns>
        public static Rect Create(int x, int y, int width, int height) {
            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// 中心と大きさからインスタンスを生成します。
        /// </summary>
        /// <param name="center">中心の座標</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <returns>生成したインスタンス</returns>
        public static Rect CreateFromCenter(Point center, int width, int height) {
            Debug.AssertThrow(center != null, eErrorCode.ArgumentNull);
            // Halving with truncation makes this the inverse of Center: center X 10 with width 5
            // gives X 8, and Center of that rectangle returns 10 again.
            return new Rect(center.X - width / 2, center.Y - height / 2, width, height);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製</returns>
        public Rect Clone() {
            return new Rect(this.X, this.Y, this.Width, this.Height);
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 幅・高さが負にならないよう、位置を移動して正規化します。
        /// </summary>
        public void Normalize() {
            if (this.Width < 0) {
                // X must move before Width flips its sign, because the shift uses the negative
                // width: X 10 with Width -4 becomes X 6 with Width 4.
                this.X     += this.Width;
                this.Width  = -this.Width;
            }
            if (this.Height < 0) {
                this.Y      += this.Height;
                this.Height  = -this.Height;
            }
        }
        #endregion

        #region 比較

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>等しい場合はtrue</returns>
        public override bool Equals(object obj) {
            var other = obj as Rect;
            return !ReferenceEquals(other, null)
                && this.X == other.X && this.Y == other.Y
                && this.Width == other.Width && this.Height == other.Height;
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode() {
            // Multiplying by 397 wraps on overflow in the default unchecked context, so large
            // coordinates still produce a hash.
            return ((this.X * 397 ^ this.Y) * 397 ^ this.Width) * 397 ^ this.Height;
        }

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        public static bool operator ==(Rect left, Rect right) {
            // ReferenceEquals avoids calling this operator recursively. Two nulls are equal.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// 値が異なるかどうかを判定します。
        /// </summary>
        public static bool operator !=(Rect left, Rect right) {
            return !(left == right);
        }
        #endregion
    }
}
