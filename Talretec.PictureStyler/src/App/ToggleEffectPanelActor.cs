using System;
using System.Windows;

namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 앱 작업
    // UI작업
    internal sealed class ToggleEffectPanelActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun(Object element)
        {
            // Shares this toggle with CloseEffectPanelActor; this one returns true.
            PictureStyler.ViewHolder.ToggleAppBarPanel("EffectPanel");
            return true;
        }
    }
}
