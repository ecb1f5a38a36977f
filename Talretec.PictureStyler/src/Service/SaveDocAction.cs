/*
 * Writes the current document through Transaction.SaveDoc, using a pixels saver created for the
 * given path and the given meta tag, and returns whether the save succeeded. Nothing is recorded
 * in the undo manager.
 */
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Util;

using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
	internal sealed class SaveDocAction : IAction
	{
		private ViewModel ViewModel { get; set; }
		private string PathName { get; set; }
		private string MetaTag { get; set; }


		private SaveDocAction(ViewModel viewModel, string pathName, string metaTag)
		{
			Debug.AssertThrow(viewModel != null, eErrorCode.ArgumentNull);
			// Both checks run at construction, not in Execute. A null or empty path fails with
			// Unknown, and a null or empty meta tag fails with ArgumentExceedRange.
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(pathName), eErrorCode.Unknown);
			Debug.AssertThrow(!StringUtil.IsNullOrEmpty(metaTag), eErrorCode.ArgumentExceedRange);

			ViewModel = viewModel;
			PathName = pathName;
			MetaTag = metaTag;
		}


		public static SaveDocAction Create(ViewModel viewModel, string pathName, string metaTag)
		{
			return new SaveDocAction(viewModel, pathName, metaTag);
		}


		public bool Execute()
		{
			if (ViewModel.Doc == null) return false;

			if (Transaction.SaveDoc(ViewModel.Doc, PixelsSaverImpl.Create(PathName), MetaTag))
			{
				return true;
			}
			
			return false;
		}
	}
}
