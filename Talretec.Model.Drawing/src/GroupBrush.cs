/*
 * A brush that carries no data; only its Type marks it as the group background kind.
 */
using System;

namespace Talretec.Model.Drawing
{
    /// <summary>
    /// 그룹도형의 배경 스타일 정보
    /// </summary>
    public sealed class GroupBrush : Brush
    {
        public eBrushType Type { get { return eBrushType.group; } }

        private GroupBrush() { }
        public static GroupBrush Create()
        {
            return new GroupBrush();
        }
    }
}
