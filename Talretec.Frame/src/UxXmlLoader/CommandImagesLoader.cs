/*
 * Loads command image entries. A source attribute pulls another XML file into this same loader,
 * resolved against the current theme's command image directory, before any child elements are
 * read.
 */
using System.Xml;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class CommandImagesLoader : DataLoader
    {
        private string source;

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                Loader.LoadXmlFile(ThemeManager.Current.CommandImage.DirectoryPath + source, this);
            }

            return base.LoadAttribute(attribute);
        }
    }
}
