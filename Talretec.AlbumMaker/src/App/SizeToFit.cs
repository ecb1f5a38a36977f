/*
 * Asks the view to scale the current photo to fit its area; Run always returns false.
 */
using System.Windows;
using System.Windows.Controls;
using Talretec.AlbumMaker.View;
using Talretec.Frame;
using Talretec.AlbumMaker.Manager;

namespace Talretec.AlbumMaker.App
{
    class SizeToFit : Actor
    {
        public override bool Run(object element)
        {
            AlbumMakerView.Instance.SizeToFit();
            return false;
        }
    }
}
