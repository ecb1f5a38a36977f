/*
 * Restores the current document through Transaction.OriginDoc using a new pixels loader, then
 * records the returned undo item in the view model's undo manager.
 */
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class OriginDocAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private OriginDocAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static OriginDocAction Create(ViewModel viewModel)
		{
			return new OriginDocAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// Source is checked before its Stream so that the second test never reaches through a
			// null. Without a source stream, nothing is restored and the caller gets false.
			if (ViewModel.Doc.Layer.Image.Source == null) return false;

			if (ViewModel.Doc.Layer.Image.Source.Stream == null) return false;

			var undoItem = Transaction.OriginDoc(ViewModel.Doc, PixelsLoaderImpl.Create());
			ViewModel.UndoManager.Record(undoItem, false);
			
			return true;
		}
	}
}
