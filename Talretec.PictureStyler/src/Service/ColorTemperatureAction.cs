/*
 * Applies a colour temperature change to the current document and records the undo item. The
 * kelvin value is clamped when the action is built.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
	internal sealed class ColorTemperatureAction : IAction
	{
		private float kelvin;

		private ViewModel ViewModel { get; set; }
		/// <summary>
		/// Clamped to 1000–20000, so a request of 500 is stored as 1000 and one of 25000 as 20000.
		/// </summary>
		private float Kelvin { get { return kelvin; } set { kelvin = value.Clamp(1000f, 20000f); } }


		private ColorTemperatureAction(ViewModel viewModel, float kelvin)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Kelvin = kelvin;
		}


		public static ColorTemperatureAction Create(ViewModel viewModel, float kelvin)
		{
			return new ColorTemperatureAction(viewModel, kelvin);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, ColorTemperatureEffector.Create(Kelvin), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
