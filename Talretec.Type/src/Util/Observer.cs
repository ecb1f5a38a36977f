namespace Talretec.Util {
    /// <summary>
    /// <see cref="Publisher"/>から変更の通知を受け取るインターフェース
    /// </summary>
    public interface Observer {
        /// <summary>
        /// 変更の通知を受け取ります。
        /// </summary>
        /// <param name="arg">通知の内容</param>
        void Update(ObserverArg arg);
    }
}
