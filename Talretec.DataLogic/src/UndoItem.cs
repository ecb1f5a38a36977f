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
    /// <summary>
    /// 다른 어셈블리의 using 지시문이 이 네임스페이스를 찾을 수 있도록 둔다.
    /// </summary>
    internal static class UndoNamespace
    {
    }
}

namespace Talretec.DataLogic.Drawing
{
    /// <summary>
    /// 다른 어셈블리의 using 지시문이 이 네임스페이스를 찾을 수 있도록 둔다.
    /// </summary>
    internal static class DrawingNamespace
    {
    }
}
