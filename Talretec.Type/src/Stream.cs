/*
 * Wraps a file's full contents in an in-memory stream, so the file is not held open. Load fills
 * Data, and Save writes the whole of Data out from its start. Dispose releases the stream and sets
 * Data to null, which Save checks before writing.
 */
namespace Talretec.Type {
    using System;

    /// <summary>
    /// ファイルの内容を保持するストリームを表すクラス
    /// </summary>
    /// <remarks>
    /// 読み込み時にファイルの内容をすべてメモリに読み込むため、ファイルはロックされません。
    /// </remarks>
    public sealed class Stream : IDisposable {
        #region メンバ
        /// <summary>
        /// データ（シーク可能）
        /// </summary>
        public System.IO.Stream Data {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">データ</param>
        private Stream(System.IO.Stream data) {
            this.Data = data;
        }

        /// <summary>
        /// ファイルを読み込みます。
        /// </summary>
        /// <param name="pathName">ファイルのパス</param>
        /// <returns>読み込んだストリーム</returns>
        public static Stream Load(string pathName) {
            Debug.AssertThrow(!string.IsNullOrEmpty(pathName), eErrorCode.InvalidPath);
            Debug.AssertThrow(System.IO.File.Exists(pathName), eErrorCode.FileNotFound);
            // ReadAllBytes closes the file before returning, and the false argument makes this
            // MemoryStream not writable.
            return new Stream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(pathName), false));
        }

        /// <summary>
        /// ストリームを閉じます。
        /// </summary>
        public void Dispose() {
            if (this.Data != null) {
                this.Data.Dispose();
                // Clearing Data makes a second Dispose do nothing.
                this.Data = null;
            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 内容をすべてファイルに保存します。
        /// </summary>
        /// <param name="pathName">保存先のパス</param>
        public void Save(string pathName) {
            Debug.AssertThrow(!string.IsNullOrEmpty(pathName), eErrorCode.InvalidPath);
            Debug.AssertThrow(this.Data != null, eErrorCode.InvalidOperation);
            // CopyTo copies from the current position, so rewinding is needed to write everything,
            // and the position is left at the end afterwards. File.Create overwrites an existing
            // file.
            this.Data.Seek(0, System.IO.SeekOrigin.Begin);
            using (var file = System.IO.File.Create(pathName)) {
                this.Data.CopyTo(file);
            }
        }
        #endregion
    }
}
