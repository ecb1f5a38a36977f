/*
 * Loads special command entries. A source attribute reads the file given by
 * PathManager.SpecialCommandFile into this same loader, ahead of its child elements.
 */
using Talretec.Control;
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class SpecialCommandsLoader : DataLoader
    {
        private string source;

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                Loader.LoadXmlFile(PathManager.SpecialCommandFile(source), this);
            }

            return base.LoadAttribute(attribute);
        }
    }
}
