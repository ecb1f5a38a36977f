/*
 * Builds an image control from XML. The source attribute (empty if absent) and the inherited
 * Command go to LoaderUtil.CreateImage. The result becomes Element before base Create runs.
 */
using System;
using System.Xml;
using System.Windows.Controls;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ImageLoader : UxXmlControlLoader
    {
        private string source = "";

        public ImageLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateImage(Command, source);
            return base.Create();
        }
    }
}
