/*
 * Builds a tab control with the command through LoaderUtil.CreateTab. It reads no attributes of
 * its own and creates no child loaders here.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class TabLoader : UxXmlControlLoader
    {
        public TabLoader()
        {
            Type = UxXmlLoaderType.Control;
        }
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            Element = LoaderUtil.CreateTab(Command);

            return base.Create();
        }
    }
}
