/*
 * Updater whose Update has an empty body, so calling it leaves the passed element unchanged.
 */
using System.Windows.Controls;

using Talretec.Frame;
using Talretec.Util;
using Talretec.Type;
using Talretec.View.Drawing;

namespace Talretec.PictureStyler.App
{
	class UpdatePrev : Updator
	{
		public override void Update(object element)
		{
		}
	}
}
