/*
 * Applies a border effect to the view model's document through Transaction.ApplyEffect, using a
 * BorderEffectEffector built from the given BorderEffect. The Notify and Undo flags are passed
 * straight through to the transaction.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class ApplyBorderAction : IAction
	{
		ViewModel ViewModel { get; set; }

		BorderEffect BorderEffect { get; set; }

		bool Notify { get; set; }
		bool Undo { get; set; }

		ApplyBorderAction(ViewModel viewModel, BorderEffect borderEffect, bool notify, bool undo)
		{
			Debug.AssertThrow(viewModel != null);
			Debug.AssertThrow(borderEffect != null);

			this.ViewModel = viewModel;
			this.BorderEffect = borderEffect;
			this.Notify = notify;
			this.Undo = undo;
		}

		public static ApplyBorderAction Create(ViewModel viewModel, BorderEffect borderEffect, bool notify, bool undo)
		{
			return new ApplyBorderAction(viewModel, borderEffect, notify, undo);
		}

		// interface IAction implements

		public bool Execute()
		{
			// Returns false and changes nothing without a document.
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.ApplyEffect(this.ViewModel.Doc, BorderEffectEffector.Create(this.BorderEffect), this.Notify, this.Undo);
			// Only an undoable application is recorded, so repeated calls with Undo false leave
			// the undo history untouched.
			if (this.Undo)
			{
				this.ViewModel.UndoManager.Record(undoItem);
			}

			return true;
		}
	}
}
