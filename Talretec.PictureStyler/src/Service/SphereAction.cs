/*
 * Applies the sphere effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class SphereAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private SphereAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static SphereAction Create(ViewModel viewModel)
		{
			return new SphereAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The 0.5f argument is a constant, so the action takes no setting from its caller.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, SphereEffector.Create(0.5f), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
