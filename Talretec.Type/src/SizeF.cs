namespace Talretec.Type {
    /// <summary>
    /// 実数の大きさを表すクラス
    /// </summary>
    public sealed class SizeF {
        #region メンバ
        /// <summary>
        /// 幅
        /// </summary>
        public float CX {
            get; set;
        }

        /// <summary>
        /// 高さ
        /// </summary>
        public float CY {
            get; set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cx">幅</param>
        /// <param name="cy">高さ</param>
        private SizeF(float cx, float cy) {
            this.CX = cx;
            this.CY = cy;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="cx">幅</param>
        /// <param name="cy">高さ</param>
        /// <returns>生成したインスタンス</returns>
        public static SizeF Create(float cx, float cy) {
            return new SizeF(cx, cy);
        }
        #endregion
    }
}
