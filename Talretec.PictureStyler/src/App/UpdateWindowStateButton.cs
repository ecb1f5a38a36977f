/*
 * Shows the maximize image on the window-state button while the main window is Normal, and the
 * restore image otherwise. Both images are loaded once from the current theme's command image
 * folder. They are cached in static fields shared by every instance, so a later theme change does
 * not reload them.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

using Talretec.Frame;
using Talretec.Control;

namespace Talretec.PictureStyler.App
{
    class UpdateWindowStateButton : Updator
    {
        static BitmapImage maximizeImage;
        static BitmapImage restoreImage;

        public override void Update(object element)
        {
            if (maximizeImage == null)
            {
                maximizeImage = new BitmapImage(new Uri(ThemeManager.Current.CommandImage.DirectoryPath + "caption_max.png"));
            }

            if (restoreImage == null)
            {
                restoreImage = new BitmapImage(new Uri(ThemeManager.Current.CommandImage.DirectoryPath + "caption_restore.png"));
            }

            // A null argument, or one that is not an ImageButton, falls back to the first element
            // registered under the id WindowStateButton.
            ImageButton button = element as ImageButton;
            if (button == null)
            {
                System.Collections.IList widgetList = FrameManager.Instance.FindElementsById("WindowStateButton");
                button = widgetList[0] as ImageButton;
            }

            // Maximized and Minimized both count as not Normal, so both show the restore image.
            if (Application.Current.MainWindow.WindowState == WindowState.Normal)
            {
                button.ImageSource = maximizeImage;
            }
            else
            {
                button.ImageSource = restoreImage;
            }
        }
    }
}
