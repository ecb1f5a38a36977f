/*
 * Removes a document through the shared Transaction instance. It removes the doc given to Create,
 * or calls the parameterless RemoveDoc when no doc was given.
 */
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.PictureStyler.Model;

using Talretec.Type;
using Doc = Talretec.PictureStyler.Model.Doc;
namespace Talretec.PictureStyler.Service
{
	internal sealed class RemoveDocAction : IAction
	{
		/// <summary>
		/// Per instance, so each action closes the target given to its own Create call.
		/// </summary>
		private Doc targetDoc;


		private RemoveDocAction()
		{
		}


		public static RemoveDocAction Create()
		{
			return new RemoveDocAction();
		}


		/// <summary>
		/// Passing null here behaves like the parameterless overload, because Execute branches on
		/// targetDoc being null.
		/// </summary>
		public static RemoveDocAction Create(Doc doc)
		{
			RemoveDocAction action = new RemoveDocAction();
			action.targetDoc = doc;

			return action;
		}
		

		public bool Execute()
		{
			// The guard is on the current document, so with no current document even an explicit
			// target is left in place and the caller gets false.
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
