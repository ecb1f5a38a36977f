using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	/// <summary>
	/// Action that applies the monochrome sketch effect and records it for undo.
	/// </summary>
	sealed class SketchAction : IAction
	{
		ViewModel ViewModel { get; set; }

		SketchAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null);

			this.ViewModel = viewModel;
		}

		public static SketchAction Create(ViewModel viewModel)
		{
			return new SketchAction(viewModel);
		}

		// interface IAction implements

		public bool Execute()
		{
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			// The first argument false gives the plain sketch; the colour variant passes true with
			// a larger second value.
			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, SketchEffector.Create(false, 5, 0.75f), true, true);
			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
