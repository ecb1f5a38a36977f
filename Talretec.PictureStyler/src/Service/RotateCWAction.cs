/*
 * Rotates the current document in the direction chosen when the action was created, then records
 * the returned undo item in the view model's undo manager.
 */
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class RotateCWAction : IAction
	{
		private ViewModel ViewModel { get; set; }
		private bool Clockwise { get; set; }


		private RotateCWAction(ViewModel viewModel, bool clockwise)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Clockwise = clockwise;
		}


		public static RotateCWAction Create(ViewModel viewModel, bool clockwise)
		{
			return new RotateCWAction(viewModel, clockwise);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The same Clockwise flag goes to both the effector and Transaction.RotateCW, so both
			// receive one direction.
			var undoItem = Transaction.RotateCW(ViewModel.Doc, RotateCWEffector.Create(Clockwise), Clockwise);
			ViewModel.UndoManager.Record(undoItem, false);
			
			return true;
		}
	}
}
