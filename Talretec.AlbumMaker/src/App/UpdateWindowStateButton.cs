/*
 * Sets the caption button's icon from the main window's state: the maximize icon while the window
 * is Normal, the restore icon otherwise. Both icons are loaded once from the current theme's
 * command image folder into static fields shared by all instances.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Talretec.Control;
using Talretec.Frame;

namespace Talretec.AlbumMaker.App
{
    internal class UpdateWindowStateButton : Updator
    {
        #region Static
        static BitmapImage maximizeImage = null;
        static BitmapImage restoreImage = null;
        #endregion

        #region Override methods
        public override void Update(object element)
        {
            if (maximizeImage == null)
                maximizeImage = new BitmapImage(new Uri(ThemeManager.Current.CommandImage.DirectoryPath + "caption_max.png"));
            if (restoreImage == null)
                restoreImage = new BitmapImage(new Uri(ThemeManager.Current.CommandImage.DirectoryPath + "caption_restore.png"));

            ImageButton button = element as ImageButton;

            // When the element passed in is not an ImageButton, the first element registered under
            // the id WindowStateButton is used instead.
            if (button == null)
            {
                IList list = FrameManager.Instance.FindElementsById("WindowStateButton");
                button = list[0] as ImageButton;
            }

            if (Application.Current.MainWindow.WindowState == WindowState.Normal)
            {
                button.ImageSource = maximizeImage;
            }
            else
            {
                button.ImageSource = restoreImage;
            }
        }
        #endregion
    }
}
