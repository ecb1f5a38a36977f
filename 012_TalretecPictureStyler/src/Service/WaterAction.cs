using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	/// <summary>
	/// Applies a water effect to the current document with fixed settings and records it for undo.
	/// </summary>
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
			if (ViewModel.Doc == null) return false;

			// x and y of 0.5 are half of each axis; timer is 0, so every run gives the same
			// result.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, WaterEffector.Create(x    : 0.5f,
                                                                                        y    : 0.5f,
                                                                                        rate : 0.25f,
                                                                                        cycle: 1.5f,
                                                                                        delta: 0.04f,
                                                                                        timer: 0),
                                                historyEnable: true, storageEnable: true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
