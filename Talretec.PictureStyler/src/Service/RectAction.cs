/*
 * Undoable action that applies a Rect smear to the view model's document, created with 0.5, 10,
 * 0.5, a 0-degree angle and false. Notify and undo are both on, and the undo item is always
 * recorded.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class RectAction : IAction
	{
		ViewModel ViewModel { get; set; }

		RectAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null);

			this.ViewModel = viewModel;
		}

		public static RectAction Create(ViewModel viewModel)
		{
			return new RectAction(viewModel);
		}

		// interface IAction implements

		public bool Execute()
		{
			// Returns false and records nothing without a document.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, SmearEffector.Create(SmearEffector.eType.Rect, 0.5f,
				10, 0.5f, Degree.Create(0.0f), false), true, true);
			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
