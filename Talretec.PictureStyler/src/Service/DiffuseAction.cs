/*
 * Applies the diffuse effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class DiffuseAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private DiffuseAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static DiffuseAction Create(ViewModel viewModel)
		{
			return new DiffuseAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The 0.005f argument is a constant, so every run uses the same setting.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, DiffuseEffector.Create(0.005f), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
