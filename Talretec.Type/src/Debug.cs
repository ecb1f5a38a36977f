namespace Talretec.Type {
    /// <summary>
    /// 条件の検証を行うクラス
    /// </summary>
    /// <remarks>
    /// 条件を満たさない場合、エラーコードを持つ例外を送出します。
    /// ただし、エラーコードが<see cref="eErrorCode.Ignorable"/>の場合は、記録のみ行い処理を継続します。
    /// </remarks>
    public static class Debug {
        #region メソッド

        /// <summary>
        /// 条件を検証します。
        /// </summary>
        /// <param name="condition">条件</param>
        /// <remarks>
        /// 条件を満たさない場合でも例外は送出せず、トレースに記録するのみです。
        /// </remarks>
        public static void Assert(bool condition) {
            if (!condition) {
                System.Diagnostics.Trace.WriteLine("Talretec.Type.Debug.Assert failed");
            }
        }

        /// <summary>
        /// 条件を検証し、満たさない場合は例外を送出します。
        /// </summary>
        /// <param name="condition">条件</param>
        /// <exception cref="AssertException">条件を満たさない場合</exception>
        public static void AssertThrow(bool condition) {
            AssertThrow(condition, eErrorCode.Unknown);
        }

        /// <summary>
        /// 条件を検証し、満たさない場合は例外を送出します。
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="errorCode">条件を満たさない場合のエラーコード</param>
        /// <exception cref="AssertException">条件を満たさず、エラーコードが無視可能でない場合</exception>
        public static void AssertThrow(bool condition, eErrorCode errorCode) {
            if (condition) {
                return;
            }
            if (errorCode == eErrorCode.Ignorable) {
                // 無視可能なエラーは記録のみ行い、処理を継続する
                System.Diagnostics.Trace.WriteLine("Talretec.Type.Debug.AssertThrow ignored: " + errorCode);
                return;
            }
            throw new AssertException(errorCode);
        }
        #endregion
    }
}
