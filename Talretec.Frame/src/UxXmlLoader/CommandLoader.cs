/*
 * Captures one command definition from XML: its name, caption, access key, tooltip, actor and
 * updator. Each is stored as raw attribute text with no parsing or validation. Attribute names
 * match case-sensitively, unknown attributes are skipped, and properties for absent attributes
 * stay null. Child elements are still loaded by DataLoader.LoadElement after the attributes.
 */
using System.Xml;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class CommandLoader : DataLoader
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string caption;
        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        private string accessKey;
        public string AccessKey
        {
            get { return accessKey; }
            set { accessKey = value; }
        }

        private string tooltip;
        public string Tooltip
        {
            get { return tooltip; }
            set { tooltip = value; }
        }

        private string actor;
        public string Actor 
        {
            get { return actor; }
            set { actor = value; }
        }

        private string updator;
        public string Updator
        {
            get { return updator; }
            set { updator = value; }
        }

        /// <summary>
        /// Falls through to DataLoader's LoadAttribute, which returns false, so this method returns
        /// false for every attribute. LoadElement ignores the value.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "name")
                name = attribute.Value;
            else if (attribute.Name == "caption")
                caption = attribute.Value;
            else if (attribute.Name == "accessKey")
                accessKey = attribute.Value;
            else if (attribute.Name == "tooltip")
                tooltip = attribute.Value;
            else if (attribute.Name == "actor")
                actor = attribute.Value;
            else if (attribute.Name == "updator")
                updator = attribute.Value;

            return base.LoadAttribute(attribute);
        }
    }
}
