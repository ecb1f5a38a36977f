/*
 * Exception thrown by Debug.AssertThrow when a condition fails with a code other than Ignorable.
 * It carries that code for callers to inspect, and its message is the code's enum name appended to
 * a fixed text.
 */
namespace Talretec.Type {
    using System;

    /// <summary>
    /// <see cref="Debug.AssertThrow(bool, eErrorCode)"/>が送出する例外
    /// </summary>
    [Serializable]
    public sealed class AssertException : Exception {
        #region メンバ
        /// <summary>
        /// エラーコード
        /// </summary>
        public eErrorCode ErrorCode {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        public AssertException(eErrorCode errorCode)
            : base("Assertion failed: " + errorCode) {
            this.ErrorCode = errorCode;
        }
        #endregion
    }
}
