/*
 * Applies a saturation change to the current document and records the undo item. The value is
 * clamped when the action is built, so Execute only sees -1 to 1.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.Service
{
	internal sealed class SaturationAction : IAction
	{
		private float saturation;

		private ViewModel ViewModel { get; set; }
		/// <summary>
		/// Because the setter clamps, a request of -3 is stored as -1 and one of 0.4 is kept as
		/// 0.4.
		/// </summary>
		private float Saturation { get { return saturation; } set { saturation = value.Clamp(-1f, 1f); } }


		private SaturationAction(ViewModel viewModel, float saturation)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Saturation = saturation;
		}


		public static SaturationAction Create(ViewModel viewModel, float saturation)
		{
			return new SaturationAction(viewModel, saturation);
		}


		public bool Execute()
		{
			// With no current document, nothing is applied or recorded and the caller gets false.
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, SaturationEffector.Create(Saturation), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
