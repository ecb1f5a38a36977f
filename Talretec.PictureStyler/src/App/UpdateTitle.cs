/*
 * Updater whose Update has an empty body, so calling it leaves the passed element unchanged.
 */
using System.Windows;
using System.Windows.Controls;

using Talretec.Frame;
using Talretec.Util;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
	class UpdateTitle : Updator
	{
		public override void Update(object element)
		{
		}
	}
}
