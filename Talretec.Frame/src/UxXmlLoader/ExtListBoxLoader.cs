/*
 * Builds an extended list box from markup by keeping itemStyle, selectionMode and orientation as
 * strings and handing them with the command to LoaderUtil.CreateExtListBox.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ExtListBoxLoader : UxXmlControlLoader
    {
        /// <summary>
        /// Empty means the attribute was not given. Unlike ListLoader, no text is mapped to an enum
        /// here; the strings go on unchanged.
        /// </summary>
        private string itemStyle = "";
        private string selectionMode = "";
        private string orientation = "";

        public ExtListBoxLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "itemStyle")
            {
                itemStyle = attribute.Value;
            }
            else if (attribute.Name == "selectionMode")
            {
                selectionMode = attribute.Value;
            }
            else if (attribute.Name == "orientation")
            {
                orientation = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            Element = LoaderUtil.CreateExtListBox(Command, itemStyle, selectionMode, orientation);

            return base.Create();
        }
    }
}
