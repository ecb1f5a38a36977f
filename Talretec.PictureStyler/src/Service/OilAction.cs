/*
 * Applies the oil effector to the current document, with one setting derived from the layer view
 * model's content width, and records the undo item.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class OilAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private OilAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static OilAction Create(ViewModel viewModel)
		{
			return new OilAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The second argument is ContentsWidth / 250 truncated to int. A width of 600 gives 2,
			// and any width under 250 gives 0.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, OilEffector.Create(32, (int)(ViewModel.LayerViewModel.ContentsWidth / 250)), true, true);
			ViewModel.UndoManager.Record(undoItem, false);
			return true;
		}
	}
}
