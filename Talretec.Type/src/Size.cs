namespace Talretec.Type {
    /// <summary>
    /// 整数の大きさを表すクラス
    /// </summary>
    /// <remarks>
    /// ピクセルもしくは論理単位の幅・高さを保持します。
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
    }
}
