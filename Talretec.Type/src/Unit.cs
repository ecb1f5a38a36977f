namespace Talretec.Type {
    /// <summary>
    /// 論理単位を表すクラス
    /// </summary>
    /// <remarks>
    /// 1インチあたりの論理単位数を保持します（例：<see cref="Emu.Length"/>ならば論理単位はEMU）。
    /// </remarks>
    public sealed class Unit {
        #region メンバ
        /// <summary>
        /// 1インチあたりの論理単位数
        /// </summary>
        public int Dpi {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Unit(int dpi) {
            this.Dpi = dpi;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>生成したインスタンス</returns>
        public static Unit Create(int dpi) {
            Debug.AssertThrow(0 < dpi, eErrorCode.InvalidArgument);
            return new Unit(dpi);
        }
        #endregion
    }
}
