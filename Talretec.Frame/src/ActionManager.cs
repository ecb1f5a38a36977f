/*
 * Runs IAction objects through one shared manager. Instance creates the ActionManager lazily under
 * a lock, and Excute reports whether the given action ran successfully.
 */
namespace Talretec.Frame
{
    public class ActionManager
    {
        private static readonly object thisLock = new object();
        private static ActionManager instance;
        public ActionManager(){}

        public static ActionManager Instance
        {
            get
            {
                lock (thisLock)
                {
                    if (instance == null)
                        instance = new ActionManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Returns false for a null action or when its Execute returns false, and true otherwise.
        /// Exceptions thrown by Execute are not caught here.
        /// </summary>
        public bool Excute(IAction action)
        {
            if (action == null)
            {
                return false;
            }

            // action 수행
            if (action.Execute() == false)
            {
                return false;
            }

            // 결과 처리( 완료 )
            return true;
        }
    }
}
