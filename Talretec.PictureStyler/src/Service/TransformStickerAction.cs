/*
 * Undoable action that gives each listed sticker a new transformation. NewTransforms[i] pairs with
 * the sticker at index TargetForms[i], and the constructor asserts that both lists are non-null
 * and have equal counts. Execute hands both lists to Transaction.TransformSticker and records the
 * result.
 */
using System;

using Talretec.Frame;
using Talretec.Type;
using Talretec.DataLogic;

using Talretec.PictureStyler.DataLogic;

namespace Talretec.PictureStyler.Service
{
	sealed class TransformStickerAction : IAction
	{
		ViewModel ViewModel { get; set; }

		List<Transformation> NewTransforms { get; set; }
		// array of index of the sticker
		List<int> TargetForms { get; set; }

		TransformStickerAction(ViewModel viewModel, List<Transformation> newTransforms, List<int> targetForms)
		{
			Debug.AssertThrow(viewModel != null);
			Debug.AssertThrow(newTransforms != null);
			Debug.AssertThrow(targetForms != null);
			Debug.AssertThrow(targetForms.Count == newTransforms.Count);

			this.ViewModel = viewModel;
			this.NewTransforms = newTransforms;
			this.TargetForms = targetForms;
		}

		public static TransformStickerAction Create(ViewModel viewModel, List<Transformation> newTransforms, List<int> targetForms)
		{
			return new TransformStickerAction(viewModel, newTransforms, targetForms);
		}

		// interface IAction implements

		public bool Execute()
		{
			if (this.ViewModel.Doc == null)
			{
				return false;
			}

			UndoItem undoItem = Transaction.TransformSticker(this.ViewModel.Doc, this.NewTransforms, this.TargetForms);
			// A null undo item is not recorded; Execute returns false and the undo history stays
			// as it is.
			if (undoItem == null)
			{
				return false;
			}

			this.ViewModel.UndoManager.Record(undoItem);

			return true;
		}
	}
}
