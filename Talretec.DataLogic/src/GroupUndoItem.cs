namespace Talretec.DataLogic
{
    using System;
    using Talretec.Type;

    /// <summary>
    /// 묶음 취소. 여러 항목을 한 단계로 취소하고 재시행한다.
    /// </summary>
    public class GroupUndoItem : UndoItem, IDisposable
    {
        /// <summary>
        /// 묶인 항목 (기록한 순서)
        /// </summary>
        private readonly List<UndoItem> collection = List<UndoItem>.Create();

        /// <summary>
        /// 묶인 항목 (기록한 순서)
        /// </summary>
        public List<UndoItem> Collection
        {
            get { return this.collection; }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        protected GroupUndoItem()
        {
        }

        /// <summary>
        /// 생성
        /// </summary>
        /// <returns></returns>
        public static GroupUndoItem Create()
        {
            return new GroupUndoItem();
        }

        /// <summary>
        /// 취소 실행: 마지막에 기록한 항목부터 거꾸로
        /// </summary>
        public virtual void Undo()
        {
            for (int i = this.Collection.Count - 1; i >= 0; i--)
            {
                this.Collection[i].Undo();
            }
        }

        /// <summary>
        /// 재시행 실행: 기록한 순서대로
        /// </summary>
        public virtual void Redo()
        {
            for (int i = 0; i < this.Collection.Count; i++)
            {
                this.Collection[i].Redo();
            }
        }

        /// <summary>
        /// 묶인 항목 중 IDisposable인 항목을 해제한다.
        /// </summary>
        public void Dispose()
        {
            this.Collection.Dispose();
        }
    }
}
