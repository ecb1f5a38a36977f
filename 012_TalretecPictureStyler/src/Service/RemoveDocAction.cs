using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.PictureStyler.Model;

using Talretec.Type;
using Doc = Talretec.PictureStyler.Model.Doc;
namespace Talretec.PictureStyler.Service
{
	/// <summary>
	/// Closes either the given document or, with no argument, the current one.
	/// </summary>
	internal sealed class RemoveDocAction : IAction
	{
		/// <summary>
		/// Static, so each Create call overwrites the target for every instance, and Execute closes
		/// whichever target the latest Create set.
		/// </summary>
		private static Doc targetDoc;


		private RemoveDocAction()
		{
		}


		public static RemoveDocAction Create()
		{
			targetDoc = null;

			return new RemoveDocAction();
		}


		public static RemoveDocAction Create(Doc doc)
		{
			targetDoc = doc;

			return new RemoveDocAction();
		}
		

		public bool Execute()
		{
			// With no current document there is nothing to close, even when a target was given.
			if (Transaction.Instance.CurDoc == null) return false;

			if (targetDoc != null)
			{
				Transaction.Instance.RemoveDoc(targetDoc);
			}
			else
			{
				Transaction.Instance.RemoveDoc();
			}

			return true;
		}
	}
}
