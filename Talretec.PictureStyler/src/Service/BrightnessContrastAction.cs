/*
 * Applies a brightness and contrast adjustment to the current document and records the undo item.
 * Both settings pass through clamping setters when the action is built, so Execute only sees
 * values from -1 to 1.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
	internal sealed class BrightnessContrastAction : IAction
	{
		private float brightness;
		private float contrast;

		private ViewModel ViewModel { get; set; }
		/// <summary>
		/// Because the setter clamps, Create(vm, 1.5f, -2f) stores brightness 1 and contrast -1
		/// before Execute runs.
		/// </summary>
		private float Brightness { get { return brightness; } set { brightness = value.Clamp(-1f, 1f); } }
		private float Contrast { get { return contrast; } set { contrast = value.Clamp(-1f, 1f); } }


		private BrightnessContrastAction(ViewModel viewModel, float brightness, float contrast)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Brightness = brightness;
			Contrast = contrast;
		}


		public static BrightnessContrastAction Create(ViewModel viewModel, float brightness, float contrast)
		{
			return new BrightnessContrastAction(viewModel, brightness, contrast);
		}


		public bool Execute()
		{
			// With no current document, nothing is applied or recorded and the caller gets false.
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, BrightnessContrastEffector.Create(Brightness, Contrast), true, true);
			ViewModel.UndoManager.Record(undoItem, false);
			
			return true;
		}
	}
}
