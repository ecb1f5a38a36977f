/*
 * Abstract root of the loaders. Subclasses parse XML attributes and elements and carry a Type tag,
 * which loader constructors set to Control or Container.
 */
using System;
using System.Windows;
using System.Xml;

namespace Talretec.Frame.UxXmlLoader
{
    public abstract class XmlLoader
    {
        private UxXmlLoaderType type;
        protected abstract bool LoadAttribute(XmlAttribute attribute);
        public abstract bool LoadElement(XmlNode node);
        public virtual UxXmlLoaderType Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
