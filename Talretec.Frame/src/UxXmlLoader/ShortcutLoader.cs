/*
 * Holds one shortcut entry from XML: the command name and its key text. ShortcutsManager stores
 * these by command and parses Key. Key may be a chord like "Ctrl+S", a sequence like "Ctrl+K,C",
 * or alternatives separated by '/'.
 */
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ShortcutLoader : DataLoader
    {
        private string command;
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private string key;
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "command")
            {
                command = attribute.Value;
            }
            else if (attribute.Name == "key")
            {
                key = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }
    }
}
