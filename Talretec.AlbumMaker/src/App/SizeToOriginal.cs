/*
 * Asks the view to show the current photo at its natural size; Run always returns false.
 */
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.AlbumMaker.Manager;

namespace Talretec.AlbumMaker.App
{
    class SizeToOriginal : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SizeToOriginal();
            return false;
        }
    }
}
