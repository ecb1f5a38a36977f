/*
 * Holds a floating-point rectangle as a mutable position and size. Left, Top, Right and Bottom,
 * along with the corner and center points, are computed from those four values on each read. A
 * negative width or height is kept as given, so Right can be smaller than Left. Contains and Union
 * therefore take minima and maxima of the edges to work on the normalized extent without changing
 * the rectangle first. Equals is not overridden, so two instances compare by reference.
 */
namespace Talretec.Type {
    /// <summary>
    /// 実数の矩形を表すクラス
    /// </summary>
    /// <remarks>
    /// 描画単位の位置と大きさを保持します。幅・高さが負の場合は反転を表します。
    /// </remarks>
    public sealed class RectF {
        #region メンバ
        /// <summary>
        /// 左上のX座標
        /// </summary>
        public float X {
            get; set;
        }

        /// <summary>
        /// 左上のY座標
        /// </summary>
        public float Y {
            get; set;
        }

        /// <summary>
        /// 幅
        /// </summary>
        public float Width {
            get; set;
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public float Height {
            get; set;
        }

        /// <summary>
        /// 左端
        /// </summary>
        public float Left {
            get { return this.X; }
        }

        /// <summary>
        /// 上端
        /// </summary>
        public float Top {
            get { return this.Y; }
        }

        /// <summary>
        /// 右端
        /// </summary>
        public float Right {
            // With X 10 and Width -4 this gives 6, which is less than Left.
            get { return this.X + this.Width; }
        }

        /// <summary>
        /// 下端
        /// </summary>
        public float Bottom {
            get { return this.Y + this.Height; }
        }

        /// <summary>
        /// 中心の座標
        /// </summary>
        public PointF Center {
            // Float division keeps halves: X 0 with Width 5 gives a center X of 2.5.
            get { return PointF.Create(this.X + this.Width / 2, this.Y + this.Height / 2); }
        }

        /// <summary>
        /// 左上の座標
        /// </summary>
        public PointF LeftTop {
            get { return PointF.Create(this.Left, this.Top); }
        }

        /// <summary>
        /// 右上の座標
        /// </summary>
        public PointF RightTop {
            get { return PointF.Create(this.Right, this.Top); }
        }

        /// <summary>
        /// 左下の座標
        /// </summary>
        public PointF LeftBottom {
            get { return PointF.Create(this.Left, this.Bottom); }
        }

        /// <summary>
        /// 右下の座標
        /// </summary>
        public PointF RightBottom {
            get { return PointF.Create(this.Right, this.Bottom); }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private RectF(float x, float y, float width, float height) {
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
        public static RectF Create(float x, float y, float width, float height) {
            return new RectF(x, y, width, height);
        }

        /// <summary>
        /// 中心と大きさからインスタンスを生成します。
        /// </summary>
        /// <param name="center">中心の座標</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <returns>生成したインスタンス</returns>
        public static RectF CreateFromCenter(PointF center, float width, float height) {
            Debug.AssertThrow(center != null, eErrorCode.ArgumentNull);
            // Center X 10 with width 5 gives X 7.5 and a right edge of 12.5.
            return new RectF(center.X - width / 2, center.Y - height / 2, width, height);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製</returns>
        public RectF Clone() {
            return new RectF(this.X, this.Y, this.Width, this.Height);
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 幅・高さが負にならないよう、位置を移動して正規化します。
        /// </summary>
        public void Normalize() {
            if (this.Width < 0) {
                // X is adjusted before Width flips its sign because the shift needs the negative
                // width. The covered span stays the same.
                this.X     += this.Width;
                this.Width  = -this.Width;
            }
            if (this.Height < 0) {
                this.Y      += this.Height;
                this.Height  = -this.Height;
            }
        }

        /// <summary>
        /// 座標が矩形に含まれるかどうかを判定します。
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>含まれる場合はtrue</returns>
        /// <remarks>
        /// 幅・高さが負の矩形は、正規化した範囲で判定します。境界上の点は含まれます。
        /// </remarks>
        public bool Contains(float x, float y) {
            // For X 10 and Width -4, left is 6 and right is 10, so both Contains(6, y) and
            // Contains(10, y) are true for a y in range. The rectangle itself is not changed.
            float left   = System.Math.Min(this.Left, this.Right);
            float right  = System.Math.Max(this.Left, this.Right);
            float top    = System.Math.Min(this.Top, this.Bottom);
            float bottom = System.Math.Max(this.Top, this.Bottom);
            // Any comparison with NaN is false, so a NaN coordinate or edge makes the result
            // false.
            return left <= x && x <= right && top <= y && y <= bottom;
        }

        /// <summary>
        /// 指定した矩形を含むよう、この矩形を拡張します。
        /// </summary>
        /// <param name="other">含める矩形</param>
        public void Union(RectF other) {
            Debug.AssertThrow(other != null, eErrorCode.ArgumentNull);
            // All four bounds are computed into locals before any property is assigned, because
            // assigning X first would shift the Right and Bottom values read later. This also
            // means that a Union with itself leaves the extent unchanged.
            float left   = System.Math.Min(System.Math.Min(this.Left, this.Right), System.Math.Min(other.Left, other.Right));
            float top    = System.Math.Min(System.Math.Min(this.Top, this.Bottom), System.Math.Min(other.Top, other.Bottom));
            float right  = System.Math.Max(System.Math.Max(this.Left, this.Right), System.Math.Max(other.Left, other.Right));
            float bottom = System.Math.Max(System.Math.Max(this.Top, this.Bottom), System.Math.Max(other.Top, other.Bottom));
            // For finite inputs the result has a non-negative width and height. For example, this
            // (0, 0, 2, 2) and other (5, 1, -2, 3), which spans 3 to 5 and 1 to 4, give X 0, Y 0,
            // Width 5 and Height 4. The other rectangle is not modified.
            this.X      = left;
            this.Y      = top;
            this.Width  = right - left;
            this.Height = bottom - top;
        }
        #endregion
    }
}
