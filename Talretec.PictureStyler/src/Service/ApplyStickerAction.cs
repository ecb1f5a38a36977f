/*
 * Runs Transaction.ApplySticker with the given effector on the view model's document, passing
 * Notify and Undo through. The undo item is recorded only when Undo is true.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class ApplyStickerAction : IAction
	{
		ViewModel ViewModel { get; set; }

		CreateEffector Effector { get; set; }

		bool Notify { get; set; }
		bool Undo { get; set; }

		ApplyStickerAction(ViewModel viewModel, CreateEffector effector, bool notify, bool undo)
		{
			Debug.AssertThrow(viewModel != null);
			Debug.AssertThrow(effector != null);

			this.ViewModel = viewModel;
			this.Effector = effector;
			this.Notify = notify;
			this.Undo = undo;
		}

		public static ApplyStickerAction Create(ViewModel viewModel, CreateEffector effector, bool notify, bool undo)
		{
			return new ApplyStickerAction(viewModel, effector, notify, undo);
		}

		// interface IAction implements

		public bool Execute()
		{
			// Execute does nothing and returns false unless there is a document whose layer image
			// has a source with a stream and at least one form. The checks run in order, so each
			// later access reads a non-null object.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}
			if (this.ViewModel.Doc.Layer.Image.Source == null)
			{
				return false;
			}
			if (this.ViewModel.Doc.Layer.Image.Source.Stream == null)
			{
				return false;
			}
			if (this.ViewModel.Doc.Layer.Forms.Collection.Count == 0)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplySticker(this.ViewModel.Doc, this.Effector, this.Notify, this.Undo);
			if (this.Undo)
			{
				this.ViewModel.UndoManager.Record(undoItem);
			}

			return true;
		}
	}
}
