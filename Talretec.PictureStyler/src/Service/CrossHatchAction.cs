/*
 * Undoable action that applies a CrossHatch smear to the view model's document, created with 0.75,
 * 30, 0.5, a 0-degree angle and false. Notify and undo are both on, and the undo item is always
 * recorded.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class CrossHatchAction : IAction
	{
		ViewModel ViewModel { get; set; }

		CrossHatchAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null);

			this.ViewModel = viewModel;
		}

		public static CrossHatchAction Create(ViewModel viewModel)
		{
			return new CrossHatchAction(viewModel);
		}

		// interface IAction implements

		public bool Execute()
		{
			// Returns false and records nothing without a document.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, SmearEffector.Create(SmearEffector.eType.CrossHatch, 0.75f,
				30, 0.5f, Degree.Create(0.0f), false), true, true);
			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
