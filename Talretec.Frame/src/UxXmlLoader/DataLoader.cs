/*
 * Base for loaders that read data rather than build controls. LoadElement hands every attribute to
 * LoadAttribute and ignores the results. It then passes each child node back to Loader.LoadXmlNode
 * with this loader as parent, so subclasses see their attributes before any children.
 */
using System.Xml;
using System.Collections.Generic;

namespace Talretec.Frame.UxXmlLoader
{
    public class DataLoader : XmlLoader
    {
        private Dictionary<string, DataLoader> loaderList = new Dictionary<string, DataLoader>();
        public Dictionary<string, DataLoader> LoaderList
        {
            get { return loaderList; }
        }

        public DataLoader()
        {
            Type = UxXmlLoaderType.Data;
        }

        /// <summary>
        /// Returns false for every attribute. Subclasses record the attributes they recognise and
        /// then return this result.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            return false;
        }

        public override bool LoadElement(XmlNode node)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                LoadAttribute(attribute);
            }

            foreach (XmlNode child in node.ChildNodes)
            {
                Loader.LoadXmlNode(child, this);
            }

			return true;
		}
	}
}
