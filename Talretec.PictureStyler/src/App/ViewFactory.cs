/*
 * Supplies the frame with this application's document and view objects: the factory builds a
 * DocAdaptor or a ViewAdaptor for a path. The document's Open and Save do no work and report
 * success. The view wraps a ViewHolder whose panel becomes the window content, and when it is
 * created with a non-empty path it opens that path through AddDocActor at once.
 */
using Talretec.Frame;
using Talretec.Type;
using Talretec.Util;

namespace Talretec.PictureStyler.App
{
    internal sealed class ViewFactory : Frame.ViewFactory
    {
        private ViewFactory()
        {
        }

        public static ViewFactory Create()
        {
            return new ViewFactory();
        }

        public override Doc CreateDoc(string pathName)
        {
            return DocAdaptor.Create(pathName);
        }

        public override Frame.View CreateView(string pathName)
        {
            return ViewAdaptor.Create(pathName);
        }
    }

    internal class DocAdaptor : Doc
    {
        private DocAdaptor(string pathName)
        {
            // A null path fails the assertion; an empty string passes, and the path is not stored.
            Debug.AssertThrow(null != pathName, eErrorCode.None);
        }

        public static DocAdaptor Create(string pathName)
        {
            return new DocAdaptor(pathName);
        }

        public override bool Open(string pathName)
        {
            return true;
        }

        public override bool Save(string pathName)
        {
            return true;
        }
    }

    internal sealed class ViewAdaptor : Frame.View
    {
        public View.ViewHolder ViewHolder
        {
            get
            {
                return viewHolder;
            }
        }

        private View.ViewHolder viewHolder;

        private ViewAdaptor(string pathName)
        {
            viewHolder = View.ViewHolder.Create();

            // An empty or null path creates the holder without opening any document.
            if (!StringUtil.IsNullOrEmpty(pathName))
            {
                string[] paths = { pathName };
                Actor actor = AddDocActor.Create(paths);
                actor.Run(paths);
            }
        }

        public static ViewAdaptor Create(string pathName)
        {
            return new ViewAdaptor(pathName);
        }

        public override System.Windows.UIElement GetContent()
        {
            return ViewHolder.Panel;
        }

        public override bool Scroll(System.Windows.Point point)
        {
            return true;
        }

        public override void Show(bool show)
        {
        }
    }
}
