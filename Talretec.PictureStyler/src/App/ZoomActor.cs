/*
 * Maps the slider position to a zoom factor through ZoomSliderUpdator and applies it to the
 * current view model, returning false when no document is open.
 */
using Talretec.Control;
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
	internal sealed class ZoomActor : PictureStylerActor
	{
        protected override bool OnRun(object element)
        {
            if (PictureStyler.CurViewModel == null) {
                return false;
            }

            Slider slider = element as Slider;
            float zoom = ZoomSliderUpdator.SliderValToZoom((float)slider.Value, (float)slider.Minimum, (float)slider.Maximum);
            // Returns false when fit zoom is off and the zoom already equals the mapped value, so
            // repeated slider events set nothing. In fit mode the value is applied even when it is
            // unchanged.
            if (!PictureStyler.CurViewModel.IsFitZoom && PictureStyler.CurViewModel.Zoom == zoom) {
                return false;
            }
            PictureStyler.CurViewModel.Zoom = zoom;
            return true;
        }
	}
}
