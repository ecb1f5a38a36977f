namespace Talretec.Type {
    /// <summary>
    /// EMU（English Metric Unit）の定数を保持するクラス
    /// </summary>
    public static class Emu {
        #region 定数
        /// <summary>
        /// 1インチあたりのEMU数
        /// </summary>
        public const int Length = 914400;
        #endregion
    }
}
