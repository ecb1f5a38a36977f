using System;
using System.Windows;

namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 앱 작업
    // UI작업
    internal sealed class ToggleSizePanelActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun(Object element)
        {
            // The same toggle is used by the matching close actor, so it hides the panel only if
            // it is showing.
            PictureStyler.ViewHolder.ToggleAppBarPanel("SizePanel");
            return true;
        }
    }
}
