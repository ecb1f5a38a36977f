/*
 * Builds one list-box item from markup. Create passes text, imageSource and groupName with the
 * command to LoaderUtil.CreateListBoxItem, and any of the three left out of the markup is passed
 * as null.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ListItemLoader : UxXmlControlLoader
    {
        string text = null;
        string imageSource = null;
        string groupName = null;
        
        public ListItemLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "text")
            {
                text = attribute.Value;
            }
            else if (attribute.Name == "imageSource")
            {
                imageSource = attribute.Value;
            }
            else if (attribute.Name == "groupName")
            {
                groupName = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Element is set before base.Create() runs, so the base step sees the new item.
            Element = LoaderUtil.CreateListBoxItem(Command, text, imageSource, groupName);

            return base.Create();
        }
    }
}
