/*
 * Sets the longer-side size box to 800 through InputSizeActor: Width for landscape layers, Height
 * otherwise.
 */
using Talretec.Frame;
using Talretec.PictureStyler.Service;

namespace Talretec.PictureStyler.App
{
    internal sealed class Size800Actor : PictureStylerActor
    {
        protected override bool OnRun(object element)
        {
            return InputSizeActor.Create(800).Run(null);
        }
	}
}
