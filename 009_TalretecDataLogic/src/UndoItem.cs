namespace Talretec.DataLogic
{
    /// <summary>
    /// 취소 항목. 되돌리기(Undo)와 재시행(Redo)을 번갈아 호출한다.
    /// </summary>
    public interface UndoItem
    {
        /// <summary>
        /// 취소 실행
        /// </summary>
        void Undo();

        /// <summary>
        /// 재시행 실행
        /// </summary>
        void Redo();
    }
}

namespace Talretec.DataLogic.Undo
{
}

namespace Talretec.DataLogic.Drawing
{
}
