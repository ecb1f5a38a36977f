/*
 * Applies the bi-level effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class BiLevelAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private BiLevelAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static BiLevelAction Create(ViewModel viewModel)
		{
			return new BiLevelAction(viewModel);
		}


		public bool Execute()
		{
			// With no current document, nothing is applied or recorded and the caller gets false.
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, BiLevelEffector.Create(), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
