using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	/// <summary>
	/// Posterizes the current document with a fixed value of 5 and records it for undo.
	/// </summary>
	internal sealed class PosterAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private PosterAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static PosterAction Create(ViewModel viewModel)
		{
			return new PosterAction(viewModel);
		}


		public bool Execute()
		{
			// Without a document, nothing is applied or recorded, and Execute reports false.
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, PosterEffector.Create(5), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
