/*
 * Builds a workspace from XML. WorkspaceLoader records dock, rect and source, and a "source"
 * attribute loads an external file into this loader at once. Create makes the workspace and passes
 * each non-null child result to AddWorkspaceItem. WorkspaceItemLoader first asks LoaderUtil for an
 * item built from an XML file named by Command. If that gives no WorkSpaceItem, it builds one from
 * the command's caption and image, with a grid that holds a child's element. With no image it
 * returns null, which the workspace then skips.
 */
using System.IO;
using System.Windows;
using System.Xml;
using Talretec.Control;
using Talretec.Frame.Manager;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class WorkspaceLoader : ControlLoader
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

        public WorkspaceLoader()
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
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }

            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateWorkSpace();
            WorkSpace workspace = Element as WorkSpace;

            object obj;
            foreach (ControlLoader loader in LoaderList)
            {
                obj = loader.Create();

                if (obj != null)
                {
                    // Child results are cast with "as WorkSpaceItem" before being added.
                    workspace.AddWorkspaceItem(obj as WorkSpaceItem);
                }
            }

            return base.Create();
        }
    }

    public sealed class WorkspaceItemLoader : ControlLoader
    {
        public WorkspaceItemLoader()
        {
            Type = UxXmlLoaderType.Container;
        }
        protected override bool LoadAttribute(System.Xml.XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }

        public override object Create()
        {
            Element = LoaderUtil.CreateWorkSpaceItemFromXmlFile(Command);

            // if element is NULL.
            WorkSpaceItem workSpaceItem = Element as WorkSpaceItem;
            if (workSpaceItem == null)
            {
                // The caption is looked up with empty strings for the two extra arguments.
                string caption = CommandsManager.Instance.GetMnemonicCaption(Command, "", "");
                string image = CommandImagesManager.Instance.GetCommandImage(Command);

                if (image == null || image == "")
                {
                    // Returning null here leaves Element as the factory produced it. The parent
                    // workspace skips the null result.
                    return null;
                }

                System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();

                object obj = null;
                // Every child is created, but obj keeps only the last result. With children A then
                // B, only B's element goes into the grid.
                foreach (ControlLoader loader in LoaderList)
                {
                    obj = loader.Create();
                }

                if (obj != null)
                {
                    grid.Children.Add(obj as UIElement);
                }

                // Replacing Element makes base.Create return the new item.
                Element = new WorkSpaceItem(image, caption, grid);
            }

            return base.Create();
        }
    }
}
