/*
 * Applies the effector of the same odd name to the view model's current document and records the
 * returned undo item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class RomoAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private RomoAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static RomoAction Create(ViewModel viewModel)
		{
			return new RomoAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// Both arguments, 0.3f and 0.7f, are constants, so every run uses the same settings.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, RomoEffector.Create(0.3f, 0.7f), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
