/*
 * Undoable action that applies SketchEffector.Create(true, 10, 0.75f) to the view model's document
 * through Transaction.ApplyEffect, with notify and undo both on. It then records the resulting
 * undo item.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class ColorSketchAction : IAction
	{
		ViewModel ViewModel { get; set; }

		ColorSketchAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null);

			this.ViewModel = viewModel;
		}

		public static ColorSketchAction Create(ViewModel viewModel)
		{
			return new ColorSketchAction(viewModel);
		}

		// interface IAction implements

		public bool Execute()
		{
			// Returns false and records nothing without a document.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, SketchEffector.Create(true, 10, 0.75f), true, true);
			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
