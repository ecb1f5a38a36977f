/*
 * Disables the zoom toggle when no view model exists; otherwise it enables the toggle and checks
 * it exactly when the view model is in fit zoom.
 */
using Talretec.Frame;
using Talretec.Control;

namespace Talretec.PictureStyler.App
{
	class ToggleZoomUpdator : Updator
	{
		public override void Update(object element)
		{
			ImageToggleButton toggleButton = element as ImageToggleButton;
			if (PictureStyler.CurViewModel == null)
			{
				toggleButton.IsEnabled = false;

				return;
			}

			toggleButton.IsEnabled = true;
			toggleButton.IsChecked = PictureStyler.CurViewModel.IsFitZoom;
		}
	}
}
