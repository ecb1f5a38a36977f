/*
 * Loads shortcut entries. A source attribute reads another XML file into this same loader,
 * resolved against the current theme's shortcut directory, before its child elements.
 */
using System.Xml;
using Talretec.Control;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ShortcutsLoader : DataLoader
    {
        private string source;

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                Loader.LoadXmlFile(ThemeManager.Current.Shortcut.DirectoryPath + source, this);
            }

            return base.LoadAttribute(attribute);
        }
    }
}
