/*
 * Loads resource entries. A source attribute reads the file given by PathManager.ResourceFile into
 * this same loader before its own child elements are read.
 */
using System.Xml;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ResourcesLoader : DataLoader
    {
        private string source;

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                Loader.LoadXmlFile(PathManager.ResourceFile(source), this);
            }

            return base.LoadAttribute(attribute);
        }
    }
}
