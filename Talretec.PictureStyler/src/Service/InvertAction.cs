/*
 * Applies the invert effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class InvertAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private InvertAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static InvertAction Create(ViewModel viewModel)
		{
			return new InvertAction(viewModel);
		}


		public bool Execute()
		{
			// With no current document, nothing is applied or recorded and the caller gets false.
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, InvertEffector.Create(), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
