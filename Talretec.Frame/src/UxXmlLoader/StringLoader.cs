/*
 * Reads one named string from XML, taking the name and value attributes as given. Either stays
 * null if absent, and the Value property is backed by the stringValue field.
 */
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class StringLoader : DataLoader
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string stringValue;
        public string Value
        {
            get { return stringValue; }
            set { stringValue = value; }
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "name")
                name = attribute.Value;
            else if (attribute.Name == "value")
                stringValue = attribute.Value;

            return base.LoadAttribute(attribute);
        }
    }
}
