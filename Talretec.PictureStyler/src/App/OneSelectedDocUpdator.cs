/*
 * Enables the passed UI element only while PictureStyler.CurViewModel is non-null, and disables it
 * otherwise.
 */
using System.Windows;
using Talretec.Frame;

namespace Talretec.PictureStyler.App
{
    class OneSelectedDocUpdator : Updator
    {
        public override void Update(object element)
        {
            UIElement uiElement = element as UIElement;
            uiElement.IsEnabled = (PictureStyler.CurViewModel != null);
        }
    }
}
