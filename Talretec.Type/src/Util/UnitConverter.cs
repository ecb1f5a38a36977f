namespace Talretec.Util {
    using System;
    using Talretec.Type;

    /// <summary>
    /// 単位の変換を提供するクラス
    /// </summary>
    /// <remarks>
    /// 1インチは914400EMU、96ピクセルです。論理単位は1インチあたりdpi個の単位です。
    /// 結果は四捨五入した整数です。
    /// </remarks>
    public static class UnitConverter {
        #region 定数
        /// <summary>
        /// 1インチあたりのピクセル数
        /// </summary>
        private const double PixelsPerInch = 96.0;
        /// <summary>
        /// 1度あたりのOOXMLの角度単位
        /// </summary>
        private const double EmuPerDegree = 60000.0;
        /// <summary>
        /// 1.0あたりのOOXMLの比率単位
        /// </summary>
        private const double EmuPerRatio = 100000.0;
        #endregion

        #region メソッド

        /// <summary>
        /// EMUを論理単位に変換します。
        /// </summary>
        /// <param name="emu">EMU</param>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>論理単位</returns>
        public static int EmuToLogical(int emu, int dpi) {
            return ToInt((double)emu * dpi / Emu.Length);
        }

        /// <summary>
        /// 論理単位をEMUに変換します。
        /// </summary>
        /// <param name="logical">論理単位</param>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>EMU</returns>
        public static int LogicalToEmu(int logical, int dpi) {
            Debug.AssertThrow(0 < dpi, eErrorCode.InvalidArgument);
            return ToInt((double)logical * Emu.Length / dpi);
        }

        /// <summary>
        /// インチを論理単位に変換します。
        /// </summary>
        /// <param name="inch">インチ</param>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>論理単位</returns>
        public static int InchToLogical(float inch, int dpi) {
            return ToInt((double)inch * dpi);
        }

        /// <summary>
        /// ピクセルを論理単位に変換します。
        /// </summary>
        /// <param name="px">ピクセル</param>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>論理単位</returns>
        public static int PxToLogical(double px, int dpi) {
            return ToInt(px * dpi / PixelsPerInch);
        }

        /// <summary>
        /// 論理単位をピクセルに変換します。
        /// </summary>
        /// <param name="logical">論理単位</param>
        /// <param name="dpi">1インチあたりの論理単位数</param>
        /// <returns>ピクセル</returns>
        public static int LogicalToPx(int logical, int dpi) {
            Debug.AssertThrow(0 < dpi, eErrorCode.InvalidArgument);
            return ToInt(logical * PixelsPerInch / dpi);
        }

        /// <summary>
        /// 角度（度）をOOXMLの角度単位（1度=60000）に変換します。
        /// </summary>
        /// <param name="degree">角度</param>
        /// <returns>OOXMLの角度</returns>
        public static int DegreeToEmu(float degree) {
            return ToInt(degree * EmuPerDegree);
        }

        /// <summary>
        /// 比率をOOXMLの比率単位（1.0=100000）に変換します。
        /// </summary>
        /// <param name="ratio">比率</param>
        /// <returns>OOXMLの比率</returns>
        public static int RatioToEmu(float ratio) {
            return ToInt(ratio * EmuPerRatio);
        }

        /// <summary>
        /// 四捨五入して整数にします。
        /// </summary>
        private static int ToInt(double value) {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
        #endregion
    }
}
