/*
 * Sets the longer-side size box to 2000 through InputSizeActor: Width for landscape layers, Height
 * otherwise.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class Size2000Actor : PictureStylerActor
    {
        protected override bool OnRun(object element)
        {
            return InputSizeActor.Create(2000).Run(null);
        }
	}
}
