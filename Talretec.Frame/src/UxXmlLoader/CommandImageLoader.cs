/*
 * Reads one command image entry from XML, keeping its command and source attributes as raw text.
 * Other attributes are ignored, and the return value always comes from the base LoadAttribute.
 */
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class CommandImageLoader : DataLoader
    {
        private string command;
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private string source;
        public string Source
        {
            get { return source; }
            set { source = value; }
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "command")
            {
                command = attribute.Value;
            }
            else if (attribute.Name == "source")
            {
                source = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }
    }
}
