/*
 * Resizes the current document through Transaction.ResizeDoc with a new pixels resizer. The
 * caller's notify and undo flags are passed through, and the undo item is recorded only when undo
 * is set.
 */
using System;

using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class ResizeDocAction : IAction
	{
		private readonly Size size;

		private ViewModel ViewModel { get; set; }
		private Size Size { get { return size; } }
		private bool Notify { get; set; }
		private bool Undo { get; set; }


		private ResizeDocAction(ViewModel viewModel, Size size, bool notify, bool undo)
		{
			Debug.AssertThrow(viewModel != null, Type.eErrorCode.ArgumentNull);
			// Both dimensions must be positive. A size of 0 by 100, for example, fails this
			// assertion with ArgumentExceedRange.
			Debug.AssertThrow(size != null && 0 < size.CX && 0 < size.CY, Type.eErrorCode.ArgumentExceedRange);

			ViewModel = viewModel;
			this.size = size;
			Notify = notify;
			Undo = undo;
		}


		public static ResizeDocAction Create(ViewModel viewModel, Size size, bool notify, bool undo)
		{
			return new ResizeDocAction(viewModel, size, notify, undo);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return true;

			var undoItem = Transaction.ResizeDoc(ViewModel.Doc, size, PixelsResizerImpl.Create(), Notify, Undo);
			
			// When Undo is false the returned item is dropped, and the resize is not added to the
			// undo manager.
			if (Undo) ViewModel.UndoManager.Record(undoItem, false);
			
			return true;
		}
	}
}
