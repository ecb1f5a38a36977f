/*
 * Turns the current photo 90 degrees counter-clockwise by passing -90 to the view's Rotate, then
 * looks up the current image record; Run always returns false.
 */
using System.Windows;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Filter;
using Talretec.AlbumMaker.View;

using Talretec.Frame;
using Talretec.Type;

namespace Talretec.AlbumMaker.App
{
    class RotateCCW : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.Rotate(-90);
            Model.Image currentImage = CatalogTransaction.Instance.GetImage(AlbumMakerView.Instance.CurrentImageId);

            return false;
        }
    }
}
