using System;
using System.Windows;

namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 도큐먼트 갱신 작업

    internal sealed class PrevActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun(Object element)
        {
            // Does nothing and always reports success.
            return true;
        }
    }
}
