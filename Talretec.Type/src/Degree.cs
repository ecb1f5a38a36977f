/*
 * Holds an angle in degrees, reduced to at least 0 and below 360 whenever an instance is built, so
 * results of the +, - and negation operators are normalized too. Instances compare by their
 * normalized value, so 370 and 10 are equal.
 */
namespace Talretec.Type {
    /// <summary>
    /// 角度（度）を表すクラス
    /// </summary>
    /// <remarks>
    /// 値は常に0以上360未満に正規化されます（例：-10は350、370は10）。値で比較します。
    /// </remarks>
    public sealed class Degree {
        #region メンバ
        /// <summary>
        /// 正規化された角度（0以上360未満）
        /// </summary>
        public float Value {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value">角度</param>
        private Degree(float value) {
            this.Value = Normalize(value);
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="value">角度（範囲外の値は正規化されます）</param>
        /// <returns>生成したインスタンス</returns>
        public static Degree Create(float value) {
            return new Degree(value);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製</returns>
        public Degree Clone() {
            return new Degree(this.Value);
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 角度を0以上360未満に正規化します。
        /// </summary>
        /// <param name="value">角度</param>
        /// <returns>正規化した角度</returns>
        private static float Normalize(float value) {
            // The C# remainder keeps the sign of the dividend, so -10 % 360 is -10, and adding 360
            // below turns it into 350.
            float result = value % 360f;
            if (result < 0) {
                // A value such as -0.00001 becomes 359.99999 here, which rounds to exactly 360 in
                // float and is caught by the next check.
                result += 360f;
            }
            // 浮動小数の丸めで360になった場合は0とする
            if (result >= 360f) {
                result = 0;
            }
            return result;
        }
        #endregion

        #region 演算子

        /// <summary>
        /// 角度を加算します。
        /// </summary>
        public static Degree operator +(Degree left, Degree right) {
            // Both operands are already normalized and the sum is normalized again, so 350 + 20
            // gives 10; likewise 10 - 20 gives 350.
            Debug.AssertThrow(left != null && right != null, eErrorCode.ArgumentNull);
            return new Degree(left.Value + right.Value);
        }

        /// <summary>
        /// 角度を減算します。
        /// </summary>
        public static Degree operator -(Degree left, Degree right) {
            Debug.AssertThrow(left != null && right != null, eErrorCode.ArgumentNull);
            return new Degree(left.Value - right.Value);
        }

        /// <summary>
        /// 逆向きの角度を取得します。
        /// </summary>
        public static Degree operator -(Degree degree) {
            Debug.AssertThrow(degree != null, eErrorCode.ArgumentNull);
            // Negating 90 gives -90, which the constructor turns into 270.
            return new Degree(-degree.Value);
        }
        #endregion

        #region 比較

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>等しい場合はtrue</returns>
        public override bool Equals(object obj) {
            var other = obj as Degree;
            // This is an exact float comparison of normalized values, so angles reached by
            // different arithmetic that differ only by rounding are not equal.
            return !ReferenceEquals(other, null) && this.Value == other.Value;
        }

        /// <summary>
        /// ハッシュ値を取得します。
        /// </summary>
        /// <returns>ハッシュ値</returns>
        public override int GetHashCode() {
            return this.Value.GetHashCode();
        }

        /// <summary>
        /// 値が等しいかどうかを判定します。
        /// </summary>
        public static bool operator ==(Degree left, Degree right) {
            // A null on the left is handled here without calling Equals on it; two nulls are
            // equal.
            return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
        }

        /// <summary>
        /// 値が異なるかどうかを判定します。
        /// </summary>
        public static bool operator !=(Degree left, Degree right) {
            return !(left == right);
        }
        #endregion
    }
}
