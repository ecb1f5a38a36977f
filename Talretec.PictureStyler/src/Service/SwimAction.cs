/*
 * Applies the swim effector to the view model's current document and records the returned undo
 * item in its undo manager.
 */
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Type;

namespace Talretec.PictureStyler.Service
{
	internal sealed class SwimAction : IAction
	{
		private ViewModel ViewModel { get; set; }


		private SwimAction(ViewModel viewModel)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);

			ViewModel = viewModel;
		}


		public static SwimAction Create(ViewModel viewModel)
		{
			return new SwimAction(viewModel);
		}


		public bool Execute()
		{
			// With no current document, the method returns before the effector is built, so
			// nothing is applied or recorded and the caller gets false.
			if (ViewModel.Doc == null) return false;

			// All settings are fixed here, with time and degree both set to 0.
			var undoItem = Transaction.ApplyEffect(ViewModel.Doc, SwimEffector.Create(scale : 200, stretch : 1,
                                                                                        amount : 20, turbulence : 1,
                                                                                        time   : 0,  degree : 0),
                                                true, true);
			ViewModel.UndoManager.Record(undoItem, false);

			return true;
		}
	}
}
