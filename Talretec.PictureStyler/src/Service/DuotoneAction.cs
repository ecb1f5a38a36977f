/*
 * Applies a duotone effect built from two caller-given uint values to the current document and
 * records the returned undo item in the undo manager.
 */
using System;

using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
	internal sealed class DuotoneAction : IAction
	{
		private ViewModel ViewModel { get; set; }
		/// <summary>
		/// Dark and Bright are stored and handed to the effector unchanged; no range check is made
		/// on them here.
		/// </summary>
		private uint Dark { get; set; }
		private uint Bright { get; set; }


		private DuotoneAction(ViewModel viewModel, uint dark, uint bright)
		{
			Debug.AssertThrow(viewModel != null, Type.eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Dark = dark;
			Bright = bright;
		}


		public static DuotoneAction Create(ViewModel viewModel, uint dark, uint bright)
		{
			return new DuotoneAction(viewModel, dark, bright);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, DuotoneEffector.Create(Dark, Bright), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
