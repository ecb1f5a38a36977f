namespace Talretec.Type {
    /// <summary>
    /// 整数の座標を表すクラス
    /// </summary>
    public sealed class Point {
        #region メンバ
        /// <summary>
        /// X座標
        /// </summary>
        public int X {
            get; private set;
        }

        /// <summary>
        /// Y座標
        /// </summary>
        public int Y {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        private Point(int x, int y) {
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>生成したインスタンス</returns>
        public static Point Create(int x, int y) {
            return new Point(x, y);
        }
        #endregion
    }
}
