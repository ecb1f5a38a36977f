/*
 * Applies a white glow of the caller-chosen type to the current document and records the returned
 * undo item in the view model's undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class WhiteGlowAction : IAction
	{
		/// <summary>
		/// Set once by the constructor. The other two effector arguments, 30 and 0.3f, are
		/// constants in Execute.
		/// </summary>
		private WhiteGlowEffector.eType Type;

		private ViewModel ViewModel { get; set; }


		private WhiteGlowAction(ViewModel viewModel, WhiteGlowEffector.eType type)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
			Type = type;
		}


		public static WhiteGlowAction Create(ViewModel viewModel, WhiteGlowEffector.eType type)
		{
			return new WhiteGlowAction(viewModel, type);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, WhiteGlowEffector.Create(Type, 30, 0.3f), true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
