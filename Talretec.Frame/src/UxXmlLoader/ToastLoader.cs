/*
 * Builds a toast popup from markup. LoadAttribute keeps position, size, border and background
 * settings as strings, and a source attribute loads the referenced markup file into this same
 * loader. Create passes the strings unparsed to LoaderUtil.CreateToast, then fills the toast's
 * Content from the child loaders.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;
using System.Windows.Controls;
using System.Windows;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ToastLoader : ControlLoader
    {
        private string source;
        /// <summary>
        /// Defaults: closed, centered, no border and zero offsets. Empty width, height and
        /// background mean the attribute was not given.
        /// </summary>
        private string isOpen = "false";
        private string floatType = "center";
        private string width = System.String.Empty;
        private string height = System.String.Empty;
        private string borderThickness = "0";
        private string backgroundSource = System.String.Empty;
        private string horizontalOffset = "0";
        private string verticalOffset = "0";

        public ToastLoader()
        {
            Type = UxXmlLoaderType.Container;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                // Loads the referenced file with this loader as its target. The path is a plain
                // concatenation with the theme's UX XML directory.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }
            else if (attribute.Name == "floatType")
            {
                floatType = attribute.Value;
            }
            else if (attribute.Name == "isOpen")
            {
                isOpen = attribute.Value;
            }
            else if (attribute.Name == "width")
            {
                width = attribute.Value;
            }
            else if (attribute.Name == "height")
            {
                height = attribute.Value;
            }
            else if (attribute.Name == "borderThickness")
            {
                borderThickness = attribute.Value;
            }
            else if (attribute.Name == "horizontalOffset")
            {
                horizontalOffset = attribute.Value;
            }
            else if (attribute.Name == "verticalOffset")
            {
                verticalOffset = attribute.Value;
            }

            else if (attribute.Name == "backgroundSource")
            {
                backgroundSource = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // All settings go to CreateToast as strings, so their parsing happens there.
            Element = LoaderUtil.CreateToast(isOpen, width, height, borderThickness, backgroundSource, floatType, horizontalOffset, verticalOffset);

            Talretec.Control.Toast toast = Element as Talretec.Control.Toast;

            object loaderObject;
            // Each UIElement child replaces Content, so only the last one stays and other results
            // are ignored. With no children, Content is left as CreateToast set it.
            foreach (ControlLoader loader in this.LoaderList)
            {
                loaderObject = loader.Create();

                if (loaderObject is System.Windows.UIElement)
                {
                    toast.Content = loaderObject;
                }
            }
            
            return base.Create();
        }
    }
}
