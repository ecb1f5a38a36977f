/*
 * Maps the current view model's zoom onto the ZoomSlider as a two-part linear scale. Zoom from 5%
 * to 100% fills the lower half of the slider range and 100% to 1000% fills the upper half. The
 * instance Update pushes zoom into the slider over a fixed 0 to 1000 range, and SliderValToZoom
 * converts a slider value back.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Talretec.Type;
using Talretec.Util;
using Talretec.Type.Math;
using Talretec.Frame;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
	class ZoomSliderUpdator : Updator
	{
		public static void Update()
		{
			IList widgetList = FrameManager.Instance.FindElementsById("ZoomSlider");
			ZoomSliderUpdator updator = new ZoomSliderUpdator();
			updator.Update(widgetList[0]);
		}

		public override void Update(object element)
		{
			Slider slider = element as Slider;
			Debug.AssertThrow(slider != null);

			slider.IsEnabled = (PictureStyler.CurViewModel != null);

			float zoom = 1.0f;
			if (PictureStyler.CurViewModel != null)
			{
				zoom = PictureStyler.CurViewModel.Zoom;
			}

			// ActorLock is true only while the slider value is being set, which marks that change
			// as coming from this updater.
			PictureStyler.ActorLock = true;
			slider.Value = ZoomToSliderVal(zoom, 0.0f, 1000.0f);
			PictureStyler.ActorLock = false;
		}

		public static float SliderValToZoom(float value, float min, float max)
		{
			// pos is the slider's fraction of its range. On 0..1000, a value of 250 gives pos 0.25
			// and zoom 0.25*0.95/0.5+0.05 = 0.525, while 750 gives 0.25*9/0.5+1 = 5.5.
			float pos = (value - min) / (max - min);
            float zoom = 1.0f;

            float minZoom = 0.05f; // 5%
            float maxZoom = 10.0f; // 1000%

            float midZoom = 1.0f;

            if (pos == 0.5f)
            {
                zoom = midZoom;
            }
            else if (pos < 0.5f)
            {
                zoom = (pos * (midZoom - minZoom)) / 0.5f + minZoom;
            }
            else
            {
                zoom = ((pos - 0.5f) * (maxZoom - midZoom)) / 0.5f + midZoom;
            }
            
			return zoom;
		}

		/// <summary>
		/// Inverse of SliderValToZoom. On 0..1000, zoom 0.525 gives 0.475*500/0.95 = 250 and zoom
		/// 5.5 gives 4.5/9*500+500 = 750. Zoom outside 5% to 1000% is not clamped and lands outside
		/// min..max.
		/// </summary>
		static float ZoomToSliderVal(float zoom, float min, float max)
		{
            float distance = max - min;
            float minZoom = 0.05f; // 5%
            float maxZoom = 10.0f; // 1000%
            float midZoom = 1.0f;
            float sliderVal = 1.0f;

            if (zoom == 1.0f)
            {
                sliderVal = min + (distance / 2f);
            }
            else if (zoom < 1.0f)
            {
                sliderVal = min + ((zoom - minZoom) * (distance / 2f)) / (midZoom - minZoom);
            }
            else
            {
                sliderVal = min + ((zoom - midZoom) / (maxZoom - midZoom)) * (distance / 2f) + distance / 2f;
            }

            return sliderVal;
		}
	}
}
