namespace Talretec.Type {
    using System;

    /// <summary>
    /// 32ビットの画素データを表すクラス
    /// </summary>
    /// <remarks>
    /// 1画素を1つのuint（A&lt;&lt;24|R&lt;&lt;16|G&lt;&lt;8|B、メモリ上はBGRA32の順）で保持します。
    /// </remarks>
    public sealed class Pixels : IDisposable {
        #region メンバ
        /// <summary>
        /// 画素データ
        /// </summary>
        public uint[] Data {
            get; set;
        }

        /// <summary>
        /// 幅（ピクセル）
        /// </summary>
        public int Width {
            get; private set;
        }

        /// <summary>
        /// 高さ（ピクセル）
        /// </summary>
        public int Height {
            get; private set;
        }

        /// <summary>
        /// 1行のバイト数
        /// </summary>
        public int Stride {
            get { return this.Width * 4; }
        }

        /// <summary>
        /// 横方向の解像度
        /// </summary>
        public float WidthDpi {
            get; private set;
        }

        /// <summary>
        /// 縦方向の解像度
        /// </summary>
        public float HeightDpi {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Pixels(uint[] data, int width, int height, float widthDpi, float heightDpi) {
            this.Data      = data;
            this.Width     = width;
            this.Height    = height;
            this.WidthDpi  = widthDpi;
            this.HeightDpi = heightDpi;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="data">画素データ（幅×高さの要素数）</param>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="widthDpi">横方向の解像度</param>
        /// <param name="heightDpi">縦方向の解像度</param>
        /// <returns>生成したインスタンス</returns>
        public static Pixels Create(uint[] data, int width, int height, float widthDpi, float heightDpi) {
            Debug.AssertThrow(data != null, eErrorCode.ArgumentNull);
            Debug.AssertThrow(0 <= width && 0 <= height && data.Length == width * height, eErrorCode.InvalidArgument);
            return new Pixels(data, width, height, widthDpi, heightDpi);
        }

        /// <summary>
        /// 複製を生成します。
        /// </summary>
        /// <returns>画素データも複製したインスタンス</returns>
        public Pixels Clone() {
            return new Pixels(
                this.Data == null ? null : (uint[])this.Data.Clone(),
                this.Width, this.Height, this.WidthDpi, this.HeightDpi);
        }

        /// <summary>
        /// 画素データを解放します。
        /// </summary>
        public void Dispose() {
            this.Data = null;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// ARGBの各成分から画素値を作成します。
        /// </summary>
        /// <param name="a">アルファ（0～255）</param>
        /// <param name="r">赤（0～255）</param>
        /// <param name="g">緑（0～255）</param>
        /// <param name="b">青（0～255）</param>
        /// <returns>画素値</returns>
        public static uint ToPixel(int a, int r, int g, int b) {
            return (uint)(a & 0xFF) << 24 | (uint)(r & 0xFF) << 16 | (uint)(g & 0xFF) << 8 | (uint)(b & 0xFF);
        }
        #endregion
    }
}
