/*
 * Undoable action that applies FilmGrainEffector.Create(30.0f, 0.2f) to the view model's document
 * through Transaction.ApplyEffect, with notify and undo both on. It then records the resulting
 * undo item.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class FilmGrainAction : IAction
	{
		ViewModel ViewModel { get; set; }

		FilmGrainAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null);

			this.ViewModel = viewModel;
		}

		public static FilmGrainAction Create(ViewModel viewModel)
		{
			return new FilmGrainAction(viewModel);
		}
		
		// interface IAction implements

		public bool Execute()
		{
			// Returns false and records nothing without a document.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, FilmGrainEffector.Create(30.0f, 0.2f), true, true);
			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
