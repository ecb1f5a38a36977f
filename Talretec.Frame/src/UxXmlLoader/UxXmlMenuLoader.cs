/*
 * Builds a menu bar and its nested items from XML. A "source" attribute on the bar immediately
 * loads an external file, found under the current theme's UxXml directory, into the same loader.
 * MenuBarLoader.Create creates each child and sends menu item results to either the bar's
 * PlacementAppActor or its main Items, depending on the item's type. MenuItemLoader.Create chooses
 * the element by menuItemType. "AppActor" gives an image button, "TopMenuItem" gives a top item
 * that may carry a toolbox loaded from linkPages, and anything else gives a sub-menu item. Nested
 * menu items and separators are then added beneath it.
 */
using Talretec.Control;
using Talretec.Frame.Utility;
using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class MenuBarLoader : ControlLoader
    {
        private string dock;
        public string Dock
        {
            get { return dock; }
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

        public MenuBarLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "dock")
            {
                dock = attribute.Value;
            }
            else if (attribute.Name == "rect")
            {
                rect = attribute.Value;
            }
            else if (attribute.Name == "source")
            {
                source = attribute.Value;
                // The file path is DirectoryPath followed directly by source, with no separator
                // inserted between them.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateMenuBar();
            MenuBar menuBar = Element as MenuBar;

            object obj;
            MenuItemLoader menuItemLoader;
            foreach (ControlLoader loader in LoaderList)
            {
                // Every child's Create runs, but only results from MenuItemLoader children are
                // placed on the bar.
                obj = loader.Create();

                if (loader.GetType().Name == "MenuItemLoader")
                {
                    menuItemLoader = loader as MenuItemLoader;
                    // The comparison is exact and case-sensitive. Items with any other type go to
                    // the main Items collection.
                    if (menuItemLoader.MenuItemType == "AppActor")
                    {
                        menuBar.PlacementAppActor.Items.Add(obj);
                    }
                    else
                    {
                        menuBar.Items.Add(obj);
                    }
                }
            }

            return base.Create();
        }
    }

    public sealed class MenuItemLoader : ControlLoader
    {
        /// <summary>
        /// When the attribute is absent the item takes the sub-menu path, and so does any value
        /// other than "AppActor" or "TopMenuItem".
        /// </summary>
        private string menuItemType = "subMenuItem";
        public string MenuItemType
        {
            get { return menuItemType; }
        }

        private string caption;
        public string Caption
        {
            get { return caption; }
        }
        private string accessKey;
        public string AccessKey
        {
            get { return accessKey; }
        }
        private string linkPages;
        public string LinkPages
        {
            get { return linkPages; }
        }
        private string linkTarget;
        public string LinkTarget
        {
            get { return linkTarget; }
        }

        public MenuItemLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "caption")
            {
                caption = attribute.Value;
            }
            else if (attribute.Name == "accessKey")
            {
                accessKey = attribute.Value;
            }
            else if (attribute.Name == "linkPages")
            {
                linkPages = attribute.Value;
            }
            else if (attribute.Name == "linkTarget")
            {
                linkTarget = attribute.Value;
            }
            else if (attribute.Name == "menuItemType")
            {
                menuItemType = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            MenuBarItem menuBarItem = null;

            if (menuItemType == "AppActor")
            {
                // App-actor items return at once, so their child loaders are never created.
                Element = LoaderUtil.CreateImageButton(Command);
                return base.Create();
            }
            else if (menuItemType == "TopMenuItem")
            {
                Element = LoaderUtil.CreateTopMenuItem(Command, caption, accessKey);
                menuBarItem = Element as MenuBarItem;

                // A fresh ToolBoxLoader parses the linked file. The toolbox is built and attached
                // only when that load reports success.
                if (linkPages != null && linkPages != "")
                {
                    ToolBoxLoader toolBoxLoader = new ToolBoxLoader();
                    if (Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + linkPages, toolBoxLoader))
                    {
                        menuBarItem.TopLevelToolbox = toolBoxLoader.Create() as ToolBox;
                    }
                }

            }
            else
            {
                Element = LoaderUtil.CreateSubMenuItem(Command, caption, accessKey);

                // When the sub-menu factory returns one of these button types, the method returns
                // early and child loaders are neither created nor added.
                if (Element is TwoPartButton || Element is TwoPartButtonItem || Element is ComboButton || Element is ComboButtonItem)
                {
                    return base.Create();
                }

            }

            // Recast here so that the sub-menu path also has a MenuBarItem to fill.
            menuBarItem = Element as MenuBarItem;

            object obj;
            foreach (ControlLoader loader in LoaderList)
            {
                obj = loader.Create();

                // Null results are skipped. Non-null results from loaders other than menu items
                // and separators are created but not added.
                if (obj != null)
                {
                    if (loader is MenuItemLoader || loader is SeparatorLoader)
                    {
                        // A sub-menu item with an ImageButton header gets its sub-menu marker
                        // shown as soon as it has at least one child.
                        if (menuItemType == "subMenuItem" && menuBarItem.Header is ImageButton)
                        {
                            (menuBarItem.Header as ImageButton).SubMenuVisibility = System.Windows.Visibility.Visible;
                        }
                        menuBarItem.Items.Add(obj);

                    }
                }
            }

            return base.Create();
        }
    }
}
