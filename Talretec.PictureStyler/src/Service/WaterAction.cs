/*
 * Applies the water effector to the current document using named, fixed arguments and records the
 * returned undo item in the view model's undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class WaterAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private WaterAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static WaterAction Create(ViewModel viewModel)
		{
			return new WaterAction(viewModel);
		}


		public bool Execute()
		{
			// With no current document, the method returns false before the effector is built, so
			// nothing is applied or recorded.
			if (ViewModel.Doc == null) return false;

			// Centre ratios of 0.5 are half of each axis; phase is 0, so every run gives the same
			// result.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, WaterEffector.Create(centerXRatio    : 0.5f,
                                                                                        centerYRatio    : 0.5f,
                                                                                        radiusRatio     : 0.25f,
                                                                                        amplitude       : 1.5f,
                                                                                        waveLengthRatio : 0.04f,
                                                                                        phase           : 0),
                                                true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
