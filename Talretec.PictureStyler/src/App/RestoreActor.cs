using System;
using System.Threading;
using System.Windows;
using Talretec.DataLogic;
using Talretec.Control;
using Talretec.Frame;
using Talretec.Frame.Manager;
using Talretec.ViewModel.Drawing;
using Talretec.PictureStyler.Service;


namespace Talretec.PictureStyler.App
{
    // Actor 상속 클래스
    // 작업 분류 : 도큐먼트 갱신 작업
    internal sealed class RestoreActor : PictureStylerActor
    {
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        protected override bool OnRun( Object element )
        {
            // 확인
            if (PictureStyler.CurViewModel == null)
            {
                return false;
            }

            // Border Effect가 사라지지 않는 문제 ( 순서가 중요하다.)
            // 외곽선 이펙트 삭제 ( 외곽선 삭제 후 OriginDocAction.Create 안에서 Diry함수 호출 또는 NoitfyChanged )
            // 리스토어에 걸리는 시간이 커서 리스토어 하기 전에 외곽선을 삭제함.
            // 즉 리스토어를 하고 외곽선을 지우면 외곽선 이펙트가 꺼지는 문제가 있다.
            ResizeActor.Create().Run(null); // 리사이즈를 초기값으로 되돌림
            // Begin opens a grouped undo step that End closes after the restore, whether
            // the restore succeeds or is abandoned.
            PictureStyler.CurViewModel.UndoManager.Begin(Talretec.ViewModel.Drawing.FormSelectorUndoItem.Create(PictureStyler.CurViewModel.LayerViewModel.FormsViewModel.FormSelector));
            // The border state is recorded before it is cleared, so undo can bring it back.
            PictureStyler.CurViewModel.UndoManager.Record(BorderEffectViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), false); // 전체 저장
            PictureStyler.CurViewModel.LayerViewModel.BorderEffect = BorderEffect.Create(null, null); // 외곽선 이펙트를 없앤다.

            // OriginDocAction.Create 에서 메모리 부족현상이 발생하면
            for (;;)
            {
                // Retries the restore and drops the oldest undo step after each out-of-memory
                // failure, until the restore succeeds or no undo steps remain.
                try
                {
                    // 원래 문서 오픈
                    OriginDocAction originDocAction = OriginDocAction.Create(PictureStyler.CurViewModel);
                    if (originDocAction != null)
                    {
                        // 문서 지우기 ( 크기까지 )
                        ActionManager.Instance.Excute(originDocAction);
                    }

                    // 선택된 형태 복구
                    PictureStyler.CurViewModel.UndoManager.End();
                    break;
                }
                catch (OutOfMemoryException)
                {
                    // With no undo steps left to free, the user is warned and the restore is
                    // abandoned.
                    if (PictureStyler.CurViewModel.UndoManager.Collection.Count == 0)
                    {
                        AppDialog appDialog = new AppDialog
                        (
                            StringsManager.Instance.GetResourceString("IDS_Warning"),
                            StringsManager.Instance.GetResourceString("IDS_AppDlg_09"),
                            StringsManager.Instance.GetResourceString("IDS_Confirm")
                        );
                        appDialog.ShowDialog();

                        // 가비지 콜렉팅
                        Thread.Sleep(500);
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        PictureStyler.CurViewModel.UndoManager.End();
        
                        return false;
                    }
                    
                    // 언두스택의 첫번째 요소를 날린다.
                    PictureStyler.CurViewModel.UndoManager.RemoveFirst();
                    
                    // 가비지 콜렉팅
                    Thread.Sleep(500);
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }

           return true;
        }
    }
}
