/*
 * Builds a group box from markup and fills it with the controls made by its child loaders, stacked
 * in a StackPanel. Attributes are stored first; Create parses isBorder and then creates the
 * children.
 */
using System;
using System.Xml;
using System.Windows;
using Talretec.Frame.Utility;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class GroupLoader : UxXmlControlLoader
    {
        string caption;
        string isBorder = "true";
        /// <summary>
        /// Stays null unless the markup sets it, and goes to CreateGroup as is.
        /// </summary>
        string accessKey = null;

        public GroupLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "isBorder")
            {
                isBorder = attribute.Value;
            }
            else if (attribute.Name == "accessKey")
            {
                accessKey = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Boolean.Parse throws for an isBorder other than true or false, before any child is
            // created.
            Element = LoaderUtil.CreateGroup(caption, accessKey, Boolean.Parse(isBorder), true, true);

            GroupBox groupBox = Element as GroupBox;
            // When CreateGroup yields something other than a GroupBox, the child loaders are not
            // run at all.
            if (groupBox != null)
            {
                StackPanel stackPanel = new StackPanel();
                foreach (ControlLoader loader in LoaderList)
                {
                    // Child results that are not UIElements are skipped.
                    UIElement element = loader.Create() as UIElement;
                    if (element != null)
                        stackPanel.Children.Add(element);
                }
                groupBox.Content = stackPanel;
            }

            return base.Create();
        }
    }
}
