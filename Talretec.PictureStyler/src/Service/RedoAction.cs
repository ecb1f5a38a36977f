/*
 * Redoes the view model's last undone step, but only when its undo manager reports that a redo is
 * available.
 */
using Talretec.DataLogic;
using Talretec.Frame;

using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
	internal sealed class RedoAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private RedoAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static RedoAction Create(ViewModel viewModel)
		{
			return new RedoAction(viewModel);
		}


		public bool Execute()
		{
			// Checking IsEnableRedo first means Redo is not called when there is nothing to redo;
			// the caller gets false instead.
			if (!ViewModel.UndoManager.IsEnableRedo) return false;

			ViewModel.UndoManager.Redo();
			
			return true;
		}
	}
}
