/*
 * Shows the previous-page button when the view reports that a previous page is available and hides
 * it otherwise.
 */
using System.Windows;
using System.Windows.Controls;

using Talretec.AlbumMaker.App;
using Talretec.AlbumMaker.View;
using Talretec.AlbumMaker.Manager;
using Talretec.Control;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    class UpdatePrevPage : Updator
    {
        public override void Update(object element)
        {
            System.Windows.Controls.Button button = element as System.Windows.Controls.Button;
            if (AlbumMakerView.Instance.IsEnablePrevPage == true)
            {
                button.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed keeps the button's layout space, so neighbouring
                // controls don't shift when it disappears.
                button.Visibility = Visibility.Hidden;
            }
        }
    }
}
