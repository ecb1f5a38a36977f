/*
 * Applies the marble effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class MarbleAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private MarbleAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static MarbleAction Create(ViewModel viewModel)
		{
			return new MarbleAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// Both arguments, 1f and 15, are constants, so the action takes no settings from its
			// caller.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, MarbleEffector.Create(1f, 15), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
