/*
 * Syncs the slider registered under the id RotateSlider to the current view model's angle. With no
 * view model, the slider is disabled and shows 0.
 */
using System.Collections;
using System.Windows.Controls;

using Talretec.Type;
using Talretec.Frame;

namespace Talretec.PictureStyler.App
{
	class RotateSliderUpdator : Updator
	{
		public static void Update()
		{
			IList widgetList = FrameManager.Instance.FindElementsById("RotateSlider");
			RotateSliderUpdator updator = new RotateSliderUpdator();
			updator.Update(widgetList[0]);
		}

		public override void Update(object element)
		{
			Slider slider = element as Slider;
			Debug.AssertThrow(slider != null);
            slider.IsEnabled = (PictureStyler.CurViewModel != null);
			float angle = 0.0f;
			if (PictureStyler.CurViewModel != null)
			{
                angle = PictureStyler.CurViewModel.Angle.Value;
			}
            // Angles above 180 move to the negative side, so 270 shows as -90.
            if (angle > 180f)
            {
                angle -= 360f;
            }
			slider.Value = angle;
		}
	}
}
