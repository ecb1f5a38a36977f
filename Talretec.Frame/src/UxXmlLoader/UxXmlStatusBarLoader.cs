/*
 * Builds a status bar from XML. StatusBarLoader records dock, source, visibility and background
 * attributes, and a "source" attribute loads an external file into this loader at once. Create
 * builds the bar from the isShow and background strings and adds the non-null result of every
 * child loader, whatever its type. StatusBarItemLoader builds each item from its Command.
 */
using System.Windows.Controls.Primitives;
using Talretec.Control;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class StatusBarLoader : ControlLoader
    {
        private string dock;
        public string Dock
        {
            get { return dock; }
        }
        private string source;
        public string Source
        {
            get { return source; }
        }
        /// <summary>
        /// Stays the string "true" unless overridden, and is passed to LoaderUtil unparsed.
        /// </summary>
        private string isShow = "true";
        public string IsShow
        {
            get { return isShow; }
        }
        private string backgroundSource;

        public StatusBarLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "dock")
            {
                dock = attribute.Value;
            }
            else if (attribute.Name == "source")
            {
                // Load source refernece.
                source = attribute.Value;
                // The file is loaded while attributes are read, so its content is processed before
                // the inline child nodes.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }
            else if (attribute.Name == "isShow")
            {
                isShow = attribute.Value;
            }
            else if (attribute.Name == "backgroundSource")
            {
                backgroundSource = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // Dock is not used here. MainWindowLoader reads it when placing the bar.
            Element = LoaderUtil.CreateStatusBar(isShow, backgroundSource);
            StatusBar statusbar = Element as StatusBar;

            object obj;
            foreach (ControlLoader loader in LoaderList)
            {
                obj = loader.Create();

                if (obj != null)
                {
                    // Unlike the menu bar, this adds any child loader's non-null result, not only
                    // results from item loaders.
                    statusbar.Items.Add(obj);
                }
            }

            return base.Create();
        }
    }

    public sealed class StatusBarItemLoader : ControlLoader
    {
        public StatusBarItemLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "size")
            {
                size = attribute.Value;
            }
            else if (attribute.Name == "priority")
            {
                priority = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            // The item is built from Command alone, which ControlLoader takes from the "command"
            // attribute.
            Element = LoaderUtil.CreateStatusBarItem(Command);

            return base.Create();
        }

        private string size;
        private string priority;
    }
}
