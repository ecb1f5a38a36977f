/*
 * Builds a toolbar from XML. ToolBarLoader records name, caption, dock, band, rect, source and
 * isShow, and a "source" attribute loads an external file into this loader at once. Create makes a
 * toolbar with no arguments and adds the non-null result of every child loader in list order.
 * ToolBarItemLoader builds each item from its Command.
 */
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ToolBarLoader : ControlLoader
    {
        private string name;
        public string Name
        {
            get { return name; }
        }
        private string caption;
        public string Caption
        {
            get { return caption; }
        }
        private string dock;
        public string Dock
        {
            get { return dock; }
        }
        private string band;
        public string Band
        {
            get { return band; }
        }
        private string rect;
        public string Rect
        {
            get { return rect; }
        }
        private string source;
        public string Source
        {
            get { return source; }
        }
        /// <summary>
        /// Defaults to null here, unlike StatusBarLoader, which defaults to "true".
        /// </summary>
        private string isShow;
        public string IsShow
        {
            get { return isShow; }
        }

        public ToolBarLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "name")
            {
                name = attribute.Value;
            }
            else if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "dock")
            {
                dock = attribute.Value;
            }
            else if (attribute.Name == "band")
            {
                band = attribute.Value;
            }
            else if (attribute.Name == "rect")
            {
                rect = attribute.Value;
            }
            else if (attribute.Name == "source")
            {
                // Load source refernece.
                source = attribute.Value;
                // The path is the theme's UxXml directory with source appended directly. The file
                // is loaded before the inline child nodes.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }
            else if (attribute.Name == "isShow")
            {
                isShow = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // No recorded attribute is passed in. Dock is read later by MainWindowLoader when the
            // toolbar is docked.
            Element = LoaderUtil.CreateToolBar();
            ToolBar toolbar = Element as ToolBar;

            object obj;
            foreach (ControlLoader loader in LoaderList)
            {
                // Every child is created. Null results are skipped, and every other result is
                // added whatever the loader type.
                obj = loader.Create();

                if (obj != null)
                {
                    toolbar.Items.Add(obj);

                }
            }

            return base.Create();
        }

    }

    public sealed class ToolBarItemLoader : ControlLoader
    {
        public ToolBarItemLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        /// <summary>
        /// No attributes of its own, so only loaderName, id and command are recorded.
        /// </summary>
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateToolBarItem(Command);

            return base.Create();
        }
    }
}
