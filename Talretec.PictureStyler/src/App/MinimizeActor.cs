using System;
using System.Windows;

namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 앱 작업
    // UI작업

    internal sealed class MinimizeActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun(Object element)
        {
            // 메인 윈도우를 최소화 상태로 바꿔준다 : 
            Application.Current.MainWindow.WindowState = WindowState.Minimized ;
            
            // Returns false after minimizing the main window.
            return false ;
        }
    }
}
