/*
 * A mutable two-dimensional vector whose only state is the components x and y. It is built either
 * as the difference of two points or from a length and a Degree. Setting Angle and the polar
 * factory both go through SetPolar, which overwrites both components. GetPointF and
 * GetProjectionSize divide by a length and assert that it is nonzero.
 */
namespace Talretec.Type {
    /// <summary>
    /// 2次元のベクトルを表すクラス
    /// </summary>
    /// <remarks>
    /// 座標系はY軸が下向きです。角度0度は右向き、90度は下向き、270度は上向きです。
    /// </remarks>
    public sealed class Vector2D {
        #region メンバ
        /// <summary>
        /// X成分
        /// </summary>
        private float x;
        /// <summary>
        /// Y成分
        /// </summary>
        private float y;

        /// <summary>
        /// ベクトルの長さ
        /// </summary>
        private float Length {
            get { return (float)System.Math.Sqrt(this.x * this.x + this.y * this.y); }
        }

        /// <summary>
        /// ベクトルの向き
        /// </summary>
        /// <remarks>
        /// 設定すると、長さを保ったまま向きを変更します。
        /// </remarks>
        public Degree Angle {
            get {
                // Atan2 gives the direction in degrees from -180 to 180; for example (0, -1) gives
                // -90, which points up here because y grows downward.
                return Degree.Create((float)(System.Math.Atan2(this.y, this.x) * 180.0 / System.Math.PI));
            }
            set {
                Debug.AssertThrow(value != null, eErrorCode.ArgumentNull);
                // Length is read before SetPolar overwrites x and y, so the magnitude is kept; for
                // example (3, 4) set to 0 degrees becomes (5, 0).
                this.SetPolar(this.Length, value);
            }
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Vector2D(float x, float y) {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// 始点から終点へのベクトルを生成します。
        /// </summary>
        /// <param name="from">始点</param>
        /// <param name="to">終点</param>
        /// <returns>生成したインスタンス</returns>
        public static Vector2D Create(PointF from, PointF to) {
            Debug.AssertThrow(from != null && to != null, eErrorCode.ArgumentNull);
            // The order matters: swapping from and to gives the reversed vector.
            return new Vector2D(to.X - from.X, to.Y - from.Y);
        }

        /// <summary>
        /// 長さと向きからベクトルを生成します。
        /// </summary>
        /// <param name="length">長さ</param>
        /// <param name="angle">向き</param>
        /// <returns>生成したインスタンス</returns>
        public static Vector2D Create(float length, Degree angle) {
            Debug.AssertThrow(angle != null, eErrorCode.ArgumentNull);
            var vector = new Vector2D(0, 0);
            // The components start at zero and SetPolar fills them; a negative length points the
            // vector the opposite way.
            vector.SetPolar(length, angle);
            return vector;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 始点からこのベクトルの向きに指定した距離だけ進んだ点を取得します。
        /// </summary>
        /// <param name="origin">始点</param>
        /// <param name="distance">距離</param>
        /// <returns>求めた点</returns>
        public PointF GetPointF(PointF origin, float distance) {
            Debug.AssertThrow(origin != null, eErrorCode.ArgumentNull);
            float length = this.Length;
            Debug.AssertThrow(length != 0, eErrorCode.zero_division);
            // Dividing by the length makes a unit direction, which is then scaled by distance; for
            // example (3, 4) from (0, 0) with distance 10 gives (6, 8).
            return PointF.Create(origin.X + this.x / length * distance, origin.Y + this.y / length * distance);
        }

        /// <summary>
        /// 指定した軸へのこのベクトルの射影の大きさ（符号付き）を取得します。
        /// </summary>
        /// <param name="axis">軸</param>
        /// <returns>射影の大きさ</returns>
        public float GetProjectionSize(Vector2D axis) {
            Debug.AssertThrow(axis != null, eErrorCode.ArgumentNull);
            float length = axis.Length;
            Debug.AssertThrow(length != 0, eErrorCode.zero_division);
            // The dot product divided by the axis length is negative when the vector points away
            // from the axis; for example (3, 4) on axis (2, 0) gives 6 / 2 = 3.
            return (this.x * axis.x + this.y * axis.y) / length;
        }

        /// <summary>
        /// 長さと向きから成分を設定します。
        /// </summary>
        private void SetPolar(float length, Degree angle) {
            double rad = angle.Value * System.Math.PI / 180.0;
            // Cos and Sin work on doubles and are only then cast to float, so 90 degrees leaves a
            // tiny nonzero x rather than exactly 0.
            this.x = (float)(length * System.Math.Cos(rad));
            this.y = (float)(length * System.Math.Sin(rad));
        }
        #endregion
    }
}
