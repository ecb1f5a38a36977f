/*
 * Copies the checked state of the sending CheckBox into the current view model's FixedAspectRatio
 * flag, and returns false when no document is open.
 */
using Talretec.Frame;
using System.Windows.Controls;

namespace Talretec.PictureStyler.App
{
    internal sealed class FixedAspectRatioActor : PictureStylerActor
    {
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }

            CheckBox checkBox = element as CheckBox;
            // The element must be a CheckBox whose IsChecked is not null for this cast to succeed.
            PictureStyler.CurViewModel.FixedAspectRatio = (bool)checkBox.IsChecked;

            return true;
        }
	}
}
