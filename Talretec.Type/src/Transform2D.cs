/*
 * Holds a 2D affine matrix as six doubles and starts as the identity through Create. Translate,
 * Scale and Rotate each build one elementary matrix and pass it to Append. Append multiplies it
 * after the current matrix, so each later call acts on points already moved by the earlier calls.
 * GetTransformPoint applies the accumulated matrix to a point as a row vector times the matrix.
 * The integer overload rounds half away from zero.
 */
namespace Talretec.Type {
    /// <summary>
    /// 2次元のアフィン変換行列を表すクラス
    /// </summary>
    /// <remarks>
    /// 変換は呼び出した順に追加されます。座標系はY軸が下向きで、正の角度は時計回りの回転です。
    /// 点(x, y)は (x * M11 + y * M21 + OffsetX, x * M12 + y * M22 + OffsetY) に変換されます。
    /// </remarks>
    public sealed class Transform2D {
        #region メンバ
        /// <summary>行列の要素(1,1)</summary>
        private double m11;
        /// <summary>行列の要素(1,2)</summary>
        private double m12;
        /// <summary>行列の要素(2,1)</summary>
        private double m21;
        /// <summary>行列の要素(2,2)</summary>
        private double m22;
        /// <summary>X方向の移動量</summary>
        private double offsetX;
        /// <summary>Y方向の移動量</summary>
        private double offsetY;
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Transform2D() {
            // The other four fields keep their default 0, so setting only the diagonal gives the
            // identity. The first Append then yields exactly the appended matrix.
            this.m11 = 1;
            this.m22 = 1;
        }

        /// <summary>
        /// 単位行列のインスタンスを生成します。
        /// </summary>
        /// <returns>生成したインスタンス</returns>
        public static Transform2D Create() {
            return new Transform2D();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 平行移動を追加します。
        /// </summary>
        /// <param name="dx">X方向の移動量</param>
        /// <param name="dy">Y方向の移動量</param>
        public void Translate(float dx, float dy) {
            // The linear part is the identity and only the offset changes. From the identity, the
            // point (1, 1) becomes (1 + dx, 1 + dy).
            this.Append(1, 0, 0, 1, dx, dy);
        }

        /// <summary>
        /// 指定した点を中心とする拡大縮小を追加します。
        /// </summary>
        /// <param name="sx">X方向の倍率</param>
        /// <param name="sy">Y方向の倍率</param>
        /// <param name="cx">中心のX座標</param>
        /// <param name="cy">中心のY座標</param>
        public void Scale(float sx, float sy, float cx, float cy) {
            // An offset of c - s * c keeps the center in place. With sx = 2 and cx = 10 the offset
            // is -10, so x = 10 maps to 10 and x = 15 maps to 20.
            this.Append(sx, 0, 0, sy, cx - sx * cx, cy - sy * cy);
        }

        /// <summary>
        /// 指定した点を中心とする回転を追加します。
        /// </summary>
        /// <param name="angle">回転角度（時計回り）</param>
        /// <param name="cx">中心のX座標</param>
        /// <param name="cy">中心のY座標</param>
        public void Rotate(Degree angle, float cx, float cy) {
            Debug.AssertThrow(angle != null, eErrorCode.ArgumentNull);
            // Degree values are converted to radians for Math.Cos and Math.Sin.
            double rad = angle.Value * System.Math.PI / 180.0;
            double cos = System.Math.Cos(rad);
            double sin = System.Math.Sin(rad);
            // This gives x' = cx + (x - cx) cos - (y - cy) sin and y' = cy + (x - cx) sin + (y -
            // cy) cos. At 90 degrees about the origin, (1, 0) goes to (0, 1), which is clockwise
            // when Y points down.
            this.Append(cos, sin, -sin, cos, cx - cos * cx + sin * cy, cy - sin * cx - cos * cy);
        }

        /// <summary>
        /// 点を変換します。
        /// </summary>
        /// <param name="point">変換する点</param>
        /// <returns>変換後の点</returns>
        public PointF GetTransformPoint(PointF point) {
            Debug.AssertThrow(point != null, eErrorCode.ArgumentNull);
            return PointF.Create(
                (float)(point.X * this.m11 + point.Y * this.m21 + this.offsetX),
                (float)(point.X * this.m12 + point.Y * this.m22 + this.offsetY));
        }

        /// <summary>
        /// 整数の点を変換します。
        /// </summary>
        /// <param name="point">変換する点</param>
        /// <returns>変換後の点（四捨五入）</returns>
        public Point GetTransformPoint(Point point) {
            Debug.AssertThrow(point != null, eErrorCode.ArgumentNull);
            // AwayFromZero turns 2.5 into 3 and -2.5 into -3, where the default Math.Round would
            // give 2 for 2.5. The int cast only takes effect after rounding.
            return Point.Create(
                (int)System.Math.Round(point.X * this.m11 + point.Y * this.m21 + this.offsetX, System.MidpointRounding.AwayFromZero),
                (int)System.Math.Round(point.X * this.m12 + point.Y * this.m22 + this.offsetY, System.MidpointRounding.AwayFromZero));
        }

        /// <summary>
        /// 現在の行列の後に変換を追加します（this = this × other）。
        /// </summary>
        private void Append(double b11, double b12, double b21, double b22, double bx, double by) {
            // The old values are copied first because every new element reads several old ones.
            // Overwriting m11 before m12 is computed would mix old and new values.
            double a11 = this.m11, a12 = this.m12, a21 = this.m21, a22 = this.m22, ax = this.offsetX, ay = this.offsetY;
            this.m11     = a11 * b11 + a12 * b21;
            this.m12     = a11 * b12 + a12 * b22;
            this.m21     = a21 * b11 + a22 * b21;
            this.m22     = a21 * b12 + a22 * b22;
            // The existing translation is passed through the new linear part and the new
            // translation is added to it, which is what makes the appended transform apply after
            // the existing one.
            this.offsetX = ax * b11 + ay * b21 + bx;
            this.offsetY = ax * b12 + ay * b22 + by;
        }
        #endregion
    }
}
