/*
 * Walks a tree of ControlLoader objects and runs the updator registered for each loader's command
 * on that loader's element. Do checks the loader's kind first. For a main-window loader, Do stops
 * when the window is not visible, so nothing below it is updated. Update then wraps each child
 * loader in a new UpdateRequest and sends it through RequestHandler, so the whole subtree is
 * visited depth-first.
 */
using System.Windows;
using System.Windows.Controls;


using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame.Handler
{
    public class UpdateRequest : Request
    {
        private ControlLoader controlLoader;
        public UpdateRequest(ControlLoader controlLoader)
        {
            this.controlLoader = controlLoader;
        }

        /// <summary>
        /// A parent is updated before its children. A loader with a null or empty command, or with
        /// no updator for its command, is skipped, but its children are still visited.
        /// </summary>
        private void Update()
        {
            if (controlLoader.Command != null && controlLoader.Command != "")
            {
                Updator updator = FrameManager.Instance.Updators.GetAt(controlLoader.Command);

                if (updator != null)
                    updator.Update(controlLoader.Element);
            }
            foreach (ControlLoader loader in controlLoader.LoaderList)
            {
                // The child's result is ignored, so a child that returns false does not stop its
                // siblings from being updated.
                RequestHandler.Handle(new UpdateRequest(loader));
            }
        }


        public override bool Do()
        {
            if (controlLoader is MainWindowLoader)
            {
                MainWindowLoader loader = controlLoader as MainWindowLoader;
                Window window = loader.Element as Window;

                if (!window.IsVisible)
                    return false;
            }
            else if (controlLoader is ToolBarLoader)
            {
                ToolBarLoader loader = controlLoader as ToolBarLoader;
                ToolBar toolbar = loader.Element as ToolBar;
            }
            else if (controlLoader is ToolBoxLoader)
            {
                ToolBoxLoader loader = controlLoader as ToolBoxLoader;
            }
            else if (controlLoader is StatusBarLoader)
            {
                StatusBarLoader loader = controlLoader as StatusBarLoader;

            }
            else if (controlLoader is WorkspaceLoader)
            {
                WorkspaceLoader loader = controlLoader as WorkspaceLoader;
            }
            else if (controlLoader is TitleBarLoader)
            {
                TitleBarLoader loader = controlLoader as TitleBarLoader;
            }
            else if (controlLoader is PagesLoader)
            {
                PagesLoader loader = controlLoader as PagesLoader;
            }
            else if (controlLoader is PageLoader)
            {
                PageLoader loader = controlLoader as PageLoader;
            }
            else if (controlLoader is GridLoader)
            {
                GridLoader loader = controlLoader as GridLoader;
            }

            Update();

            return true;
        }
    }
}
