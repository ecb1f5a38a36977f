/*
 * Selects a document by index in the shared Transaction instance and returns whether the selection
 * succeeded.
 */
using Talretec.PictureStyler.DataLogic;
using Talretec.Frame;

using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
	internal sealed class SelectDocAction : IAction
	{
		private readonly int docIndex;
		private int DocIndex { get { return docIndex; } }


		private SelectDocAction(int docIndex)
		{
			// The index is checked against DocCount only when the action is created; Execute
			// passes it on without checking it again.
			Debug.AssertThrow(0 <= docIndex && docIndex < Transaction.Instance.DocCount, eErrorCode.ArgumentOutOfRange);

			this.docIndex = docIndex;
		}


		public static SelectDocAction Create(int docIndex)
		{
			return new SelectDocAction(docIndex);
		}


		public bool Execute()
		{
			bool isSucceeded = Transaction.Instance.SelectDoc(DocIndex);
			if (!isSucceeded) return false;

			return true;
		}
	}
}
