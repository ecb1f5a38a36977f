/*
 * Keeps an ordered list of observers with no duplicates. NotifyChanged calls each observer's
 * Update synchronously in registration order, passing all of them one shared ObserverArg built
 * from the name.
 */
namespace Talretec.Util {
    using Talretec.Type;

    /// <summary>
    /// 登録された<see cref="Observer"/>に変更を通知するクラス
    /// </summary>
    /// <remarks>
    /// 通知は同期的に、登録した順に行われます。通知中に登録・解除されても、その通知は開始時の登録先に届きます。
    /// </remarks>
    public class Publisher {
        #region メンバ
        /// <summary>
        /// 登録された通知先
        /// </summary>
        private readonly System.Collections.Generic.List<Observer> observers = new System.Collections.Generic.List<Observer>();
        #endregion

        #region メソッド

        /// <summary>
        /// 通知先を登録します。
        /// </summary>
        /// <param name="observer">通知先</param>
        public void AddObserver(Observer observer) {
            Debug.AssertThrow(observer != null, eErrorCode.ArgumentNull);
            // Contains uses the observer's Equals. A repeated registration is ignored, so each
            // observer is called once per notification.
            if (!this.observers.Contains(observer)) {
                this.observers.Add(observer);
            }
        }

        /// <summary>
        /// 通知先の登録を解除します。
        /// </summary>
        /// <param name="observer">通知先</param>
        public void RemoveObserver(Observer observer) {
            // Removing an observer that is not registered does nothing.
            this.observers.Remove(observer);
        }

        /// <summary>
        /// 登録されたすべての通知先に変更を通知します。
        /// </summary>
        /// <param name="name">変更の名前</param>
        public void NotifyChanged(string name) {
            var arg = new ObserverArg(name);
            // Iterating over a ToArray snapshot lets Update add or remove observers without
            // breaking the loop. An exception from one Update stops the rest.
            foreach (Observer observer in this.observers.ToArray()) {
                observer.Update(arg);
            }
        }
        #endregion
    }
}
