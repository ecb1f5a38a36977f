/*
 * Builds a separator through LoaderUtil.CreateSeparator. No attributes of its own are read and no
 * command is passed, so only base attributes apply.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class SeparatorLoader : UxXmlControlLoader
    {
        public SeparatorLoader()
        {
            Type = UxXmlLoaderType.Control;
        }
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            Element = LoaderUtil.CreateSeparator();

            return base.Create();
        }
    }
}
