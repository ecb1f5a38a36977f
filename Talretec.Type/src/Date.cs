namespace Talretec.Type {
    using System;

    /// <summary>
    /// 日付を表すクラス
    /// </summary>
    public sealed class Date {
        #region メンバ
        /// <summary>
        /// 日付（時刻は0時）
        /// </summary>
        internal DateTime Value {
            get; private set;
        }
        #endregion

        #region 初期化

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private Date(DateTime value) {
            this.Value = value;
        }

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        /// <param name="day">日</param>
        /// <returns>生成したインスタンス</returns>
        public static Date Create(int year, int month, int day) {
            return new Date(new DateTime(year, month, day));
        }
        #endregion
    }
}
