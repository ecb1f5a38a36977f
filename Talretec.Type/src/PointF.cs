namespace Talretec.Type {
    /// <summary>
    /// 実数の座標を表すクラス
    /// </summary>
    public sealed class PointF {
        #region メンバ
        /// <summary>
        /// X座標
        /// </summary>
        public float X {
            get; set;
        }

        /// <summary>
        /// Y座標
        /// </summary>
        public float Y {
            get; set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        private PointF(float x, float y) {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>生成したインスタンス</returns>
        public static PointF Create(float x, float y) {
            return new PointF(x, y);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>複製</returns>
        public PointF Clone() {
            return new PointF(this.X, this.Y);
        }
        #endregion
    }
}
