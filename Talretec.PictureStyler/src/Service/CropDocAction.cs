/*
 * Crops and rotates the current document through Transaction.CropDoc, which gets a new pixels
 * cropper. The caller's notify and undo flags are passed through unchanged. The returned undo item
 * is recorded only when the undo flag is set.
 */
using System;

using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class CropDocAction : IAction
	{
		private readonly OffsetRect rect;
		private readonly Degree angle;

		private ViewModel ViewModel { get; set; }
		private OffsetRect Rect { get { return rect; } }
		private Degree Angle { get { return angle; } }
		private bool Notify { get; set; }
		private bool Undo { get; set; }


		private CropDocAction(ViewModel viewModel, OffsetRect rect, Degree angle, bool notify, bool undo)
		{
			Debug.AssertThrow(viewModel != null, Type.eErrorCode.ArgumentNull);
			Debug.AssertThrow(rect != null, Type.eErrorCode.ArgumentNull);
			Debug.AssertThrow(angle != null, Type.eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			this.rect = rect;
			this.angle = angle;
			Notify = notify;
			Undo = undo;
		}


		public static CropDocAction Create(ViewModel viewModel, OffsetRect rect, Degree angle, bool notify, bool undo)
		{
			return new CropDocAction(viewModel, rect, angle, notify, undo);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// Compared with the types' == operators, a zero rectangle together with a zero angle
			// counts as no change, so false is returned and CropDoc is not called.
			if (Rect == OffsetRect.Create(0, 0, 0, 0)
				&& Angle == Degree.Create(0)) return false;

			var undoItem = Transaction.CropDoc(ViewModel.Doc, Rect, Angle, PixelsCropperImpl.Create(), Notify, Undo);
			
			// When Undo is false the returned item is dropped, so this crop does not enter the
			// view model's undo manager.
			if (Undo) ViewModel.UndoManager.Record(undoItem, false);
			
			return true;
		}
	}
}
