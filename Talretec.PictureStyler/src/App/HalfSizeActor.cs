/*
 * Halves the Width text box value for a landscape layer, or the Height value otherwise, and passes
 * it to InputSizeActor. A result below 1 is refused with a message.
 */
using System.Collections;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.Util;
using Talretec.Type;

namespace Talretec.PictureStyler.App
{
    internal sealed class HalfSizeActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            IList wids = FrameManager.Instance.FindElementsById("Width");
            TextBox cwid = wids[0] as TextBox;
            Debug.AssertThrow(cwid != null);
            wids = FrameManager.Instance.FindElementsById("Height");
            TextBox chei = wids[0] as TextBox;
            Debug.AssertThrow(chei != null);

            int bigger = 0;
            if (PictureStyler.CurViewModel.LayerViewModel.PixelWidth > PictureStyler.CurViewModel.LayerViewModel.PixelHeight) {
                // Integer division truncates: 1201 becomes 600, and 1 becomes 0.
                bigger = int.Parse(cwid.Text)/2;
            }
            else {
                bigger = int.Parse(chei.Text)/2;
            }

            // A zero length would trip the assert in InputSizeActor's constructor, so the size
            // dialog is shown and false is returned instead.
            if (bigger <= 0) {
                AppDialog disableMessage = new AppDialog(StringManager.GetString("IDS_Resize"), StringManager.GetString("IDS_AppDlg_08"), StringManager.GetString("IDS_Confirm"));
                disableMessage.ShowDialog();
                return false;
            }
            return InputSizeActor.Create(bigger).Run(null);
        }
        
	}
}
