/*
 * Builds the main window from a parsed XML node. LoadAttribute stores the title and background
 * attributes, and LoadElement must already have filled LoaderList before Create runs. Create makes
 * the window through LoaderUtil. It registers the window and this loader with FrameManager and
 * applies the title and backgrounds. Then it creates each child loader's element in list order and
 * passes it to the matching FrameManager method, with a dock value converted by LoaderUtil.
 */
using System.Windows;
using Talretec.Control;
using System.Windows.Controls.Primitives;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class MainWindowLoader : ControlLoader
    {
        private string title;
        private string backgroundSource;
        private string backgroundFrameSource;

        public MainWindowLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            if (attribute.Name == "title")
            {
                title = attribute.Value;
            }
            else if (attribute.Name == "backgroundSource")
            {
                backgroundSource = attribute.Value;
            }
            else if (attribute.Name == "backgroundFrameSource")
            {
                backgroundFrameSource = attribute.Value;
            }

            // The base call always runs, so loaderName, id and command are recorded at every level
            // of the loader hierarchy.
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateMainWindow();

            // CreateItem reads Element, not its argument, so Element must be assigned on the
            // previous line first.
            CreateItem(Element as Window);

            // base.Create returns Element, so the caller receives the window built above.
            return base.Create();
        }

        public bool CreateItem(Window window)
        {
            // Registration and the title and background changes happen before any child element is
            // created.
            FrameManager.Instance.SetMainWindow(Element as Window);
            FrameManager.Instance.SetMainWindowLoader(this);

            FrameManager.Instance.ChangeTitle(title);
            FrameManager.Instance.ChangeBackgroundSource(backgroundSource);
            FrameManager.Instance.ChangeBackgroundFrameSource(backgroundFrameSource);

            UIElement elem;
            foreach (ControlLoader loader in LoaderList)
            {
                elem = loader.Create() as UIElement;
                // Dispatch is on the exact runtime class name. A child loader of any other class
                // still has Create called, but its element is not handed to FrameManager.
                switch (loader.GetType().Name)
                {
                    case "MenuBarLoader":
                        {
                            FrameManager.Instance.AddMenuBar(elem as MenuBar, LoaderUtil.ConvertDockString((loader as MenuBarLoader).Dock));
                        }
                        break;
                    case "ToolBarLoader":
                        {
                            FrameManager.Instance.AddToolBar(elem as ToolBar, LoaderUtil.ConvertDockString((loader as ToolBarLoader).Dock));
                        }
                        break;
                    case "StatusBarLoader":
                        {
                            FrameManager.Instance.AddStatusBar(elem as StatusBar, LoaderUtil.ConvertDockString((loader as StatusBarLoader).Dock));
                        }
                        break;
                    case "WorkspaceLoader":
                        {
                            FrameManager.Instance.AddWorkspace(elem as WorkSpace, LoaderUtil.ConvertDockString((loader as WorkspaceLoader).Dock));
                        }
                        break;
                    case "PagesLoader":
                        {
                            FrameManager.Instance.AddPages(elem as Pages, LoaderUtil.ConvertDockString((loader as PagesLoader).Dock));
                        }
                        break;
                    case "TitleBarLoader":
                        {
                            FrameManager.Instance.AddTitleBar(elem as TitleBar, LoaderUtil.ConvertDockString((loader as TitleBarLoader).Dock));
                        }
                        break;
                    case "AppBarLoader":
                        {
                            // App bars take their dock from DockType, not from a Dock property
                            // like the other bars.
                            FrameManager.Instance.AddAppBar(elem as AppBar, LoaderUtil.ConvertDockString((loader as AppBarLoader).DockType));
                        }
                        break;
                    case "ToastLoader":
                        {
                            // Toasts are added with no dock argument.
                            FrameManager.Instance.AddToast(elem as Toast);
                        }
                        break;
                }
            }
            return true;
        }
    }
}
