/*
 * Closes a document: the element when it is a ViewModel, otherwise the current view model. Unsaved
 * changes prompt first. In hshow mode the dialog offers close or cancel; elsewhere it offers
 * save-and-close, close or cancel, and saving first applies pending edits through SaveDocUtil. The
 * document is then removed through RemoveDocAction, and the view-model list and the visible view
 * are refreshed.
 */
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Util;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    using ViewModel = Talretec.PictureStyler.Service.ViewModel;

    internal sealed class RemoveDocActor : PictureStylerActor
	{
        public static RemoveDocActor Create()
        {
            return new RemoveDocActor();
        }

        protected override bool OnRun(object element)
        {
            ViewModel viewModel = element as ViewModel;
            if (viewModel == null) {
                viewModel = PictureStyler.CurViewModel;
            }
            if (viewModel == null) {
                return false;
            }

            if (viewModel.IsDirty) {
                if ("hshow".Equals(PictureStyler.LinkModeName)) {
                    AppDialog initDialog = new AppDialog(Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_FileCloseTitle"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_11"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Close"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Cancel"));
                    initDialog.ShowDialog();
                    // Button2 is Cancel here. Any other result, including Close, discards the
                    // changes.
                    if (initDialog.Result == AppDialog.ResultType.Button2) {
    					return false;
                    }
				}
                else {
                    AppDialog initDialog = new AppDialog(Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_FileCloseTitle"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_AppDlg_Confirm_Save"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_SaveAndClose"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Close"), Frame.Manager.StringsManager.Instance.GetResourceString("IDS_Cancel"));
                    initDialog.ShowDialog();
                    // ApplyEdit has to run before Save so that pending scale, crop, border and
                    // sticker edits are in the written image. Button2 (Close) skips saving, and
                    // Button3 (Cancel) aborts.
                    if (initDialog.Result == AppDialog.ResultType.Button1) {
                        SaveDocUtil.ApplyEdit(viewModel);
                        SaveDocUtil.Save(viewModel);
					}
					else if (initDialog.Result == AppDialog.ResultType.Button3) {
    					return false;
    				}
                }
            }

            // The refresh below runs whatever the remove action returns.
            RemoveDocAction action = RemoveDocAction.Create(viewModel.Doc);
            ActionManager.Instance.Excute(action);

            ViewModels.Instance.Init();
            PictureStyler.CheckThumbnailView();
            PictureStyler.ViewHolder.ViewModel = ViewModels.Instance.Current;

            return true;
		}
	}
}
