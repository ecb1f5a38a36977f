/*
 * Turns the pixel width typed into a TextBox into the current view model's WidthScale, recording
 * an undo entry first, in the same way HeightActor handles height.
 */
using System;
using Talretec.Util;
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
	internal sealed class WidthActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }

            System.Windows.Controls.TextBox textBox = element as System.Windows.Controls.TextBox;
            if (StringUtil.IsNullOrEmpty(textBox.Text)) {
                return false;
            }

            int width = 1;
            try {
                width = Int32.Parse(textBox.Text);
            }
            catch (Exception) {
                return false;
            }

            PictureStyler.CurViewModel.UndoManager.Record(ResizeViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), true);

            int srcWidth = PictureStyler.CurViewModel.LayerViewModel.PixelWidth;
            // For example, 800 typed for a layer 1600 pixels wide gives 0.5, and a zero value or
            // zero width gives 1.0. Empty or unparsable text has already returned false above,
            // with no undo entry.
            PictureStyler.CurViewModel.WidthScale = (width == 0 || srcWidth == 0) ? 1.0f : (float)width / srcWidth;

            return true;
        }
	}
}
