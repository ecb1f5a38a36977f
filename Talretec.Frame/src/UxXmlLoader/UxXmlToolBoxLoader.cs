/*
 * Builds a three-level toolbox, toolbox then panels then items, from XML. MenuItemLoader uses this
 * when it loads a linkPages file. ToolBoxLoader adds only results from panel loaders. Each panel
 * adds every UIElement its children produce, sets a score on results from item loaders, and
 * applies an optional width. Items are built from command, caption and access key.
 */
using System.Windows;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ToolBoxLoader : ControlLoader
    {
        private string isShow;

        public ToolBoxLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "isShow")
            {
                isShow = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateToolBox();
            ToolBox toolBox = Element as ToolBox;

            UIElement obj;
            foreach (ControlLoader loader in LoaderList)
            {
                // The "as" cast turns a non-UIElement result into null, which the next check then
                // skips.
                obj = loader.Create() as UIElement;

                // Results from any loader other than a panel loader are created but not added to
                // the toolbox.
                if (obj != null && loader is ToolBoxPanelLoader)
                {
                    toolBox.Add(obj);
                }
            }

            return base.Create();
        }
    }

    public sealed class ToolBoxPanelLoader : ControlLoader
    {
        public ToolBoxPanelLoader()
        {
            Type = UxXmlLoaderType.Container;
        }

        private string caption;
        private string linkPages;
        private string linkTarget;
        private string tooltip;
        private string panelWidth;

        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "linkPages")
            {
                linkPages = attribute.Value;
            }
            else if (attribute.Name == "linkTarget")
            {
                linkTarget = attribute.Value;
            }
            else if (attribute.Name == "tooltip")
            {
                tooltip = attribute.Value;
            }
            else if (attribute.Name == "width")
            {
                panelWidth = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateToolBoxPanel(caption);
            ToolBoxItem item = Element as ToolBoxItem;

            UIElement obj;
            foreach (ControlLoader loader in LoaderList)
            {
                obj = loader.Create() as UIElement;
                if (obj != null)
                {
                    if (loader is ToolBoxItemLoader)
                    {
                        // The score comes from the item's priority attribute, parsed on each read.
                        ToolBoxItem.SetScore(obj, (loader as ToolBoxItemLoader).Priority);
                    }
                    item.Children.Add(obj);
                }
            }

            if (panelWidth != null && panelWidth != "")
            {
                // Parsed with the current culture, so "120" gives 120.0. A malformed width throws
                // FormatException.
                item.Width = System.Double.Parse(panelWidth);
            }

            return base.Create();
        }
    }

    public sealed class ToolBoxItemLoader : ControlLoader
    {
        public ToolBoxItemLoader()
        {
            Type = UxXmlLoaderType.Container;
        }

        /// <summary>
        /// Items without a priority get 0. A non-integer value makes Priority throw FormatException
        /// when it is read.
        /// </summary>
        private string priority = "0";
        public int Priority
        {
            get { return int.Parse(priority); }
        }
        private string caption;
        private string accessKey;

        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "priority")
            {
                priority = attribute.Value;
            }
            else if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "accessKey")
            {
                accessKey = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // The factory receives the command, caption and access key. Caption and access key are
            // null when their attributes are absent.
            Element = LoaderUtil.CreateToolBoxItem(Command, caption, accessKey);

            return base.Create();
        }
    }
}
