/*
 * Applies the ripple effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using System;

using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class RippleAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private RippleAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static RippleAction Create(ViewModel viewModel)
		{
			return new RippleAction(viewModel);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			// The wave type and all four numeric arguments are constants, so the action takes no
			// settings from its caller.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, RippleEffector.Create(RippleEffector.Type.Sin, 15, 15, 5f, 5f), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
