/*
 * Undoes the view model's last recorded step, but only when its undo manager reports that an undo
 * is available.
 */
using Talretec.DataLogic;
using Talretec.Frame;

using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
	internal sealed class UndoAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private UndoAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static UndoAction Create(ViewModel viewModel)
		{
			return new UndoAction(viewModel);
		}


		public bool Execute()
		{
			// Checking IsEnableUndo first means Undo is not called with an empty history; the
			// caller gets false instead.
			if (!ViewModel.UndoManager.IsEnableUndo) return false;

			ViewModel.UndoManager.Undo();
			
			return true;
		}
	}
}
