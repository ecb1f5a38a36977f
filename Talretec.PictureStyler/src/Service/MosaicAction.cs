/*
 * Applies the mosaic effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class MosaicAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private MosaicAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static MosaicAction Create(ViewModel viewModel)
		{
			return new MosaicAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// All three effector arguments are constants, so every run uses the same settings.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, MosaicEffector.Create(0.012f, 0.012f, true), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
