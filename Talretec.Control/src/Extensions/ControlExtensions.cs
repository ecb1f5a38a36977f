using System.Windows;

namespace Talretec.Control.Extensions
{
    /// <summary>
    /// Extension methods the controls use on WPF elements.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Shows (Visible) or removes from layout (Collapsed) an element.
        /// </summary>
        public static void SetShown(this UIElement element, bool isShown)
        {
            element.Visibility = isShown ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
