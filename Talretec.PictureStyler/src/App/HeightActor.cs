/*
 * Turns the pixel height typed into a TextBox into the current view model's HeightScale, recording
 * an undo entry first.
 */
using System;
using Talretec.Util;
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
	internal sealed class HeightActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }

            System.Windows.Controls.TextBox textBox = element as System.Windows.Controls.TextBox;
            // Empty text, and text that Int32.Parse rejects, both return false without touching
            // the view model or the undo history.
            if (StringUtil.IsNullOrEmpty(textBox.Text)) {
                return false;
            }

            int height = 1;
            try {
                height = Int32.Parse(textBox.Text);
            }
            catch(Exception) {
                return false;
            }
            
            // The undo entry is recorded only once the input has parsed, so failed input leaves no
            // entry.
            PictureStyler.CurViewModel.UndoManager.Record(ResizeViewModelUndoItem.Create(PictureStyler.CurViewModel, PictureStyler.ViewHolder), true);
            
            int srcHeight = PictureStyler.CurViewModel.LayerViewModel.PixelHeight;
            // The scale is target height over source height: 600 on a 1200-pixel layer gives 0.5.
            // A zero in either value gives 1.0, meaning unchanged.
            PictureStyler.CurViewModel.HeightScale = (height == 0 || srcHeight == 0) ? 1.0f : (float)height / srcHeight;

            return true;
        }
	}
}
