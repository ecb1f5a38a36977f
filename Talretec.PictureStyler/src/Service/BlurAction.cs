/*
 * Applies the blur effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class BlurAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private BlurAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static BlurAction Create(ViewModel viewModel)
		{
			return new BlurAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The effector argument is the constant 5, so the action takes no setting from its
			// caller.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, BlurEffector.Create(5), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
