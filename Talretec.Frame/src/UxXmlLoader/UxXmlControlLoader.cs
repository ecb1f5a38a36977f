/*
 * ControlLoader is one node of a loader tree built from XML. LoadElement sends every attribute of
 * a node through the virtual LoadAttribute chain, where each subclass handles its own names and
 * then calls its base. It then passes each child node to Loader.LoadXmlNode with this loader as
 * parent. Subclasses assign Element in Create and return base.Create(). The two Find methods
 * search the tree depth first, from this node down. UxXmlControlLoader adds layout attributes kept
 * as raw strings, and maps the alignment strings to WPF enums.
 */
using System.Collections;
using System.Windows;
using System.Xml;
using System.Collections.Generic;

namespace Talretec.Frame.UxXmlLoader
{
    public class ControlLoader : XmlLoader
    {
        /// <summary>
        /// Remains null unless a "loaderName" attribute is read.
        /// </summary>
        private string loaderName;
        public string LoaderName
        {
            get { return loaderName; }
        }

        private string id;
        public string ID
        {
            get { return id; }
        }

        private string command;
        public string Command
        {
            get { return command; }
            set { command = value; }
        }

        private object element;
        public object Element
        {
            get { return element; }
            set { element = value; }
        }

        /// <summary>
        /// Child loaders. Subclasses create their elements in this list's order, so list order sets
        /// the order of items in the built control.
        /// </summary>
        private List<ControlLoader> loaderList = new List<ControlLoader>();
        public List<ControlLoader> LoaderList
        {
            get { return loaderList; }
        }

        /// <summary>
        /// Unknown attribute names are ignored, and the method always returns true.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "loaderName")
            {
                loaderName = attribute.Value;
            }
            else if (attribute.Name == "id")
            {
                id = attribute.Value;
            }
            else if (attribute.Name == "command")
            {
                command = attribute.Value;
            }

            return true;
        }

        public override bool LoadElement(XmlNode node)
        {
            // All attributes are read before any child node. A subclass that loads an external
            // file from its "source" attribute therefore does so before the inline child nodes are
            // read.
            foreach (XmlAttribute a in node.Attributes)
            {
                LoadAttribute(a);
            }

            foreach (XmlNode n in node.ChildNodes)
            {
                Loader.LoadXmlNode(n, this);
            }
            return true;
        }

        /// <summary>
        /// Returns whatever Element holds, which is null if no override has assigned it.
        /// </summary>
        public virtual object Create()
        {
            return Element;
        }

        /// <summary>
        /// Collects, in pre-order, the Element of every loader in this subtree whose id equals the
        /// given one. A matching loader with a null Element adds nothing, but its children are
        /// still searched.
        /// </summary>
        public virtual void Find(string id, IList elements)
        {
            if (this.id == id)
            {
                if (Element != null)
                {
                    elements.Add(Element);
                }
            }

            foreach (ControlLoader loader in LoaderList)
            {
                loader.Find(id, elements);
            }
        }

        /// <summary>
        /// Compares Element with the given object as references and returns the first matching
        /// loader in pre-order. Returns null if no loader in the subtree matches.
        /// </summary>
        public virtual ControlLoader Find(object element)
        {
            if (Element == element)
            {
                return this;
            }

            foreach (ControlLoader loader in LoaderList)
            {
                ControlLoader l = loader.Find(element);
                if (l != null)
                {
                    return l;
                }
            }
            return null;
        }
    }

    public class UxXmlControlLoader : ControlLoader
    {
        protected string row = "";
        public virtual string Row
        {
            get { return row; }
        }

        protected string col = "";
        public virtual string Col
        {
            get { return col; }
        }

        /// <summary>
        /// Defaults to stretching when no "vertAlign" attribute is read.
        /// </summary>
        protected string vertAlign = "vertStretch";
        public virtual VerticalAlignment VertAlign
        {
            // Any unrecognised string also maps to Stretch. For example, "center" (a horizontal
            // word) gives VerticalAlignment.Stretch, because only "middle" maps to Center.
            get
            {
                //top|middle|bottom|vertStretch
                if (vertAlign == "top")
                {
                    return VerticalAlignment.Top;
                }
                else if (vertAlign == "middle")
                {
                    return VerticalAlignment.Center;
                }
                else if (vertAlign == "bottom")
                {
                    return VerticalAlignment.Bottom;
                }
                else if (vertAlign == "vertStretch")
                {
                    return VerticalAlignment.Stretch;
                }

                return VerticalAlignment.Stretch;
            }
        }

        protected string horizAlign = "horizStretch";
        public virtual HorizontalAlignment HorizAlign
        {
            // Likewise, "middle" here falls through to Stretch, because only "center" maps to
            // HorizontalAlignment.Center.
            get
            {
                //left|center|right|horizStretch
                if (horizAlign == "left")
                {
                    return HorizontalAlignment.Left;
                }
                else if (horizAlign == "center")
                {
                    return HorizontalAlignment.Center;
                }
                else if (horizAlign == "right")
                {
                    return HorizontalAlignment.Right;
                }
                else if (horizAlign == "horizStretch")
                {
                    return HorizontalAlignment.Stretch;
                }

                return HorizontalAlignment.Stretch;
            }
        }

        protected string backgroundSource;
        public virtual string BackgroundSource
        {
            get { return backgroundSource; }
        }

        /// <summary>
        /// Width and height stay unparsed strings, defaulting to "", and the consumer interprets
        /// them.
        /// </summary>
        private string width = "";
        public virtual string Width
        {
            get { return width; }
            set
            {
                width = value;
            }
        }

        private string height = "";
        public virtual string Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        /// <summary>
        /// Tags this loader as a Control, while the bar and item loaders tag themselves as
        /// Container.
        /// </summary>
        public UxXmlControlLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        /// <summary>
        /// Stores the layout attributes, then defers to ControlLoader for loaderName, id and
        /// command.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "row")
            {
                row = attribute.Value;
            }
            else if (attribute.Name == "col")
            {
                col = attribute.Value;
            }
            else if (attribute.Name == "vertAlign")
            {
                vertAlign = attribute.Value;
            }
            else if (attribute.Name == "horizAlign")
            {
                horizAlign = attribute.Value;
            }
            else if (attribute.Name == "backgroundSource")
            {
                backgroundSource = attribute.Value;
            }
            else if (attribute.Name == "width")
            {
                width = attribute.Value;
            }
            else if (attribute.Name == "height")
            {
                height = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            return base.Create();
        }

        public override ControlLoader Find(object element)
        {
            return base.Find(element);
        }
    }
}
