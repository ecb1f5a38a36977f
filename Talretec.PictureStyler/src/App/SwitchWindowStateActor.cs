using System;
using System.Windows;

namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 앱 작업
    // UI 작업

    internal sealed class SwitchWindowStateActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun(Object element)
        {
            //
            // 창이 보통 상태이면 최대화하고
            // 그렇지 않으면 보통 상태로 되돌린다.
            //
            if (Application.Current.MainWindow.WindowState == WindowState.Normal)
            {
                Application.Current.MainWindow.WindowState = WindowState.Maximized;
            }
            else
            { 
                Application.Current.MainWindow.WindowState = WindowState.Normal; 
            }

            return true;
        }
    }
}
