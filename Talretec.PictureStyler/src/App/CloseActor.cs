/*
 * Closes the main window once unsaved documents are dealt with. If any view model is dirty, the
 * user gets a three-button dialog. The first button depends on PictureStyler.LinkModeName: in
 * "hshow" mode it exports to the linked program, otherwise it saves every dirty document. Cancel
 * stops the close, and any other result closes without saving. If nothing is dirty, the window
 * closes without a prompt. OnRun returns false on every path.
 */
using System;
using System.Windows;
using Talretec.Control;
using Talretec.Frame.Manager;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    //--------------------------------------------------------------------
    // Actor 상속 클래스
    // 작업 분류 : 앱 작업
    // UI작업
    //--------------------------------------------------------------------
    internal sealed class CloseActor : PictureStylerActor
    {
        //--------------------------------------------------------------------
        // 멤버 함수 OnRun - Actor 실행시 실제로 겟게되는 함수
        //--------------------------------------------------------------------
        protected override bool OnRun(Object element)
        {
            // Becomes true when at least one open view model is dirty; only then is the user asked
            // anything.
            Boolean findDirty = false;
            //
            foreach (Service.ViewModel viewModel in ViewModels.Instance.Collection)
            {
                if (viewModel.IsDirty)
                {
                    // One dirty view model is enough to need the prompt, so the scan stops at the
                    // first one found.
                    findDirty = true;
                    break;
                }
            }
            //
            // 수정된 문서가 있다면 
            //
            if (findDirty)
            {
                //--------------------------------------------------------------------
                // 연동 버튼이 있는 경우
                //--------------------------------------------------------------------
                if ("hshow".Equals(PictureStyler.LinkModeName))
                {
                    // Result is checked only for OK and Cancel. Any other result leaves this
                    // branch and reaches the Close call below, so the window closes without
                    // exporting or saving.
                    AppDialog appDialogForHshow = new AppDialog
                        (
                            StringsManager.Instance.GetResourceString("IDS_AppDlg_06"),
                            StringsManager.Instance.GetResourceString("IDS_AppDlg_07"),
                            StringsManager.Instance.GetResourceString("IDS_ExportToShow"),
                            StringsManager.Instance.GetResourceString("IDS_Close"),
                            StringsManager.Instance.GetResourceString("IDS_Cancel")
                        );
                        //
                        appDialogForHshow.ShowDialog();
                        //
                        // 연동 보내기 결과가 OK
                        //
                        if (appDialogForHshow.Result == AppDialog.ResultType.OK)
                        {
                            // After starting the export the method returns before Close, so the
                            // window stays open in this case.
                            new ExportToShowActor().Run(null);
							// 앱 종료는 연동 프로그램으로부터 돌아왔을 때 한다.
							return false;
                        }
                        //
                        // 연동 보내기 결과가 : 취소
                        //
                        else if (appDialogForHshow.Result == AppDialog.ResultType.Cancel)
                        {
                            // 종료 모두 취소
                            return false;
                        }
                }
                else
                { 
                        // 다른 방법 처리
                        AppDialog appDialog = new AppDialog
                        (
                            StringsManager.Instance.GetResourceString("IDS_AppDlg_06"),
                            StringsManager.Instance.GetResourceString("IDS_AppDlg_07"),
                            StringsManager.Instance.GetResourceString("IDS_SaveAndClose"),
                            StringsManager.Instance.GetResourceString("IDS_Close"),
                            StringsManager.Instance.GetResourceString("IDS_Cancel")
                        );
                        //
                        // 저장하고 종료하겠니, 저장하지 않고 종료하겠니
                        //
                        appDialog.ShowDialog();
                        //
                        // 저장하고 종료하는 경우
                        //
                        if (appDialog.Result == AppDialog.ResultType.OK)
                        {
                            // 모든 문서중에 수정된 문서를 저장하다.
                            //
                            foreach (Service.ViewModel viewModel in ViewModels.Instance.Collection)
                            {
                                // Only dirty view models are written. Each gets ApplyEdit and then
                                // Save before the loop moves on, and the window closes after the
                                // loop ends.
                                if (viewModel.IsDirty)
                                {
                                    SaveDocUtil.ApplyEdit(viewModel);
                                    SaveDocUtil.Save(viewModel);
                                }
                            }
                        }
                        //
                        // 원하지 않으니 - 종료 모두 취소해서 그만
                        //
                        else if (appDialog.Result == AppDialog.ResultType.Cancel)
                        {
                            // Cancel returns before Close is reached, so nothing is saved and the
                            // window stays open.
                            return false;
                        }
                    }
                }
                //
                // 메인 윈도우를 닫아 종료한다.
                Application.Current.MainWindow.Close();

                //
                return false;
            }
        }
    }
