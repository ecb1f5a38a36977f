using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Talretec.Control.Utility
{
    /// <summary>
    /// Small helpers the controls share: image loading from file paths and the plain bordered
    /// template of the overlay controls.
    /// </summary>
    public static class ControlUtility
    {
        /// <summary>
        /// Loads an image file fully into memory (the file is not kept open). A null or empty path
        /// or a missing file gives null.
        /// </summary>
        public static BitmapImage LoadImage(string path)
        {
            if (string.IsNullOrEmpty(path) || File.Exists(path) == false)
            {
                return null;
            }

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }

        /// <summary>
        /// A template of a Border (Background, BorderBrush, BorderThickness and Padding of the
        /// control) around a ContentPresenter. ContentControl's own template draws no background.
        /// </summary>
        public static ControlTemplate CreateBorderTemplate(Type targetType)
        {
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(System.Windows.Controls.Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(System.Windows.Controls.Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(System.Windows.Controls.Control.BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(System.Windows.Controls.Control.PaddingProperty));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            return new ControlTemplate(targetType) { VisualTree = border };
        }
    }
}
