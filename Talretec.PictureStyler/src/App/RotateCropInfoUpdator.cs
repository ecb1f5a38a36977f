/*
 * Writes the crop size in pixels and the rotation angle of the current view model into the label
 * registered under the id RotateCropInfoLabel. The static Update looks up that id and runs the
 * instance Update on the first match. With no view model, the label keeps its previous text.
 */
using System.Collections;
using System.Windows.Controls;

using Talretec.Type;
using Talretec.Frame;

namespace Talretec.PictureStyler.App
{
	class RotateCropInfoUpdator : Updator
	{
		public static void Update()
		{
			IList widgetList = FrameManager.Instance.FindElementsById("RotateCropInfoLabel");
			RotateCropInfoUpdator updator = new RotateCropInfoUpdator();
			updator.Update(widgetList[0]);
		}

		public override void Update(object element)
		{
			Label label = element as Label;
			Debug.AssertThrow(label != null);

            if (PictureStyler.CurViewModel == null)
            {
                return;
            }

            int width = PictureStyler.CurViewModel.LayerViewModel.PixelWidth;
            int height = PictureStyler.CurViewModel.LayerViewModel.PixelHeight;
            // Left and Right are scaled by the width and subtracted: width 1000 with Left 0.1 and
            // Right 0.2 gives 700. Abs and Round then keep the shown number whole and
            // non-negative.
            double w = width - (width * PictureStyler.CurViewModel.CropRect.Left + width * PictureStyler.CurViewModel.CropRect.Right).Value;
            w = System.Math.Round(System.Math.Abs(w));
            double h = height - (height * PictureStyler.CurViewModel.CropRect.Top + height * PictureStyler.CurViewModel.CropRect.Bottom).Value;
            h = System.Math.Round(System.Math.Abs(h));
            // Angles above 20 are shown as negative, so 350 becomes -10, and the result is rounded
            // to one decimal.
            float angle = (PictureStyler.CurViewModel.Angle.Value > 20.0f) ? PictureStyler.CurViewModel.Angle.Value - 360f : PictureStyler.CurViewModel.Angle.Value;
            angle = (float)System.Math.Round(angle, 1);
         
            label.Content = string.Format("{0} x {1}  {2}˚", w, h, angle);
		}
	}
}
