/*
 * Doubles the value in the Width text box for a landscape layer, or in the Height text box
 * otherwise, and writes the result back through InputSizeActor.
 */
using System.Collections;
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Service;
using Talretec.PictureStyler.Util;
using Talretec.Type;

namespace Talretec.PictureStyler.App
{
	internal sealed class DoubleSizeActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            // Only the first element with each id is used, and the asserts throw when it is not a
            // TextBox.
            IList wids = FrameManager.Instance.FindElementsById("Width");
            TextBox cwid = wids[0] as TextBox;
            Debug.AssertThrow(cwid != null);
            wids = FrameManager.Instance.FindElementsById("Height");
            TextBox chei = wids[0] as TextBox;
            Debug.AssertThrow(chei != null);

            int bigger = 0;
            // A square layer counts as portrait and uses Height. The text must parse as an int, or
            // int.Parse throws; for example, 1200 becomes 2400.
            if (PictureStyler.CurViewModel.LayerViewModel.PixelWidth > PictureStyler.CurViewModel.LayerViewModel.PixelHeight) {
                bigger = int.Parse(cwid.Text)*2;
            }
            else {
                bigger = int.Parse(chei.Text)*2;
            }
            return InputSizeActor.Create(bigger).Run(null);
        }
        
	}
}
