/*
 * Runs a RedoAction on the current view model through ActionManager and returns its result, or
 * returns false when no document is open.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class RedoActor : PictureStylerActor
    {
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }
            RedoAction action = RedoAction.Create(PictureStyler.CurViewModel);
            bool result = ActionManager.Instance.Excute(action);
            if (!result) {
                return false;
            }
            return true;
        }
	}
}
