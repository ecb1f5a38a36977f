/*
 * Loads command definitions. A source attribute reads the file given by PathManager.CommandFile
 * into this same loader, ahead of its own child elements.
 */
using System.Xml;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class CommandsLoader : DataLoader
    {
        private string source;

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                Loader.LoadXmlFile(PathManager.CommandFile(source), this);
            }

            return base.LoadAttribute(attribute);
        }
    }
}
