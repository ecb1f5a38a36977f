/*
 * Builds a tab item from markup. Its only attribute of its own is isCloseable, kept as a string
 * and parsed in Create.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class TabItemLoader : UxXmlControlLoader
    {
        string isCloseable = "true";

        public TabItemLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "isCloseable")
            {
                isCloseable = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            // Throws FormatException if isCloseable is not true or false; by default the item is
            // closeable.
            Element = LoaderUtil.CreateTabItem(Command, Boolean.Parse(isCloseable));

            return base.Create();
        }
    }
}
