/*
 * Records one special command entry from XML: the command it applies to, a control, link pages and
 * a link target. Each value is the raw attribute text and stays null when the attribute is absent.
 * Attribute names must match exactly, including case, and anything else is ignored here. Nothing
 * in this class interprets the values.
 */
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class SpecialCommandLoader : DataLoader
    {
        private string command;
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private string control;
        public string Control
        {
            get { return control; }
            set { control = value; }
        }

        private string linkPages;
        public string LinkPages
        {
            get { return linkPages; }
            set { linkPages = value; }
        }

        private string linkTarget;
        public string LinkTarget
        {
            get { return linkTarget; }
            set { linkTarget = value; }
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "command")
            {
                command = attribute.Value;
            }
            else if (attribute.Name == "control")
            {
                control = attribute.Value;
            }
            else if (attribute.Name == "linkPages")
            {
                linkPages = attribute.Value;
            }
            else if (attribute.Name == "linkTarget")
            {
                linkTarget = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }
    }
}
