/*
 * Opens a batch of image paths as documents through the shared Transaction instance. A path that
 * is already open is selected rather than added again. Paths that are missing or fail to load are
 * collected in FailPathNames. Execute returns true only when every path was loaded or selected.
 */
using Talretec.DataLogic;
using Talretec.Frame;
using Talretec.PictureStyler.DataLogic;
using Talretec.Presenter;
using Talretec.Util;

using Talretec.Type;
namespace Talretec.PictureStyler.Service
{
	internal sealed class AddDocsAction : IAction
	{
		private readonly string[] pathNames;
		private string[] PathNames { get { return pathNames; } }

		/// <summary>
		/// Execute never clears this list, so running the same instance twice appends to the
		/// failures from the first run.
		/// </summary>
		private List<string> failPathNames = List<string>.Create();
		public List<string> FailPathNames { get { return failPathNames; } }


		private AddDocsAction(string[] pathNames)
		{
			Debug.AssertThrow(pathNames != null && pathNames.Length != 0, eErrorCode.Unknown);

			this.pathNames = pathNames;
		}


		public static AddDocsAction Create(string[] pathNames)
		{
			return new AddDocsAction(pathNames);
		}


		public bool Execute()
		{
			try
			{
				PixelsLoader pixelsLoader = PixelsLoaderImpl.Create();
				int loadedDocCount = 0;

				foreach (string pathName in PathNames)
				{
					if (!PathUtil.ExistsFile(pathName))
					{
						FailPathNames.Add(pathName);
						continue;
					}

					try
					{
						// The decoded frame is thrown away; the call is here so that a file the
						// WPF decoder rejects throws and is listed as failed instead of being
						// added.
						System.Windows.Media.Imaging.BitmapFrame.Create(
							new System.Uri(pathName, System.UriKind.RelativeOrAbsolute));

						int index = Transaction.Instance.Find(pathName);
						if (index != -1)
						{
							Transaction.Instance.SelectDoc(index);
						}
						else
						{
							Transaction.Instance.AddDoc(pathName, pixelsLoader);
						}
						++loadedDocCount;
					}
					catch
					{
						FailPathNames.Add(pathName);
					}
				}

				// Example: with three paths and one missing, loadedDocCount ends at 2, so the
				// result is false even though two documents opened.
				if (PathNames.Length == loadedDocCount)
				{
					return true;
				}

				return false;
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
