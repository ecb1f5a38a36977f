/*
 * Defines the base pieces of a document model. Doc keeps a dirty flag, a path name and one
 * listener slot, and subclasses supply Open and Save. A DocFactory subclass builds the concrete
 * Doc for a given path name. Doc itself never changes Dirty and never calls the listener.
 */
namespace Talretec.Frame
{
    public abstract class DocListener
    {
        public abstract void OnNotify();
    }

    public abstract class Doc
    {
        private bool dirty = false;
        public virtual bool Dirty
        {
            get
            {
                return dirty;
            }
            set
            {
                dirty = value;
            }
        }

        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        private string pathName = "";

        public virtual string PathName
        {
            get
            {
                return pathName;
            }
            set
            {
                pathName = value;
            }
        }

        /// <summary>
        /// Only one listener is held, so assigning a new one replaces the previous one.
        /// </summary>
        private DocListener listener;
        public virtual DocListener Listener
        {
            get
            {
                return listener;
            }
            set
            {
                listener = value;
            }
        }

        public abstract bool Open(string path);
        public abstract bool Save(string path);
    }

    public abstract class DocFactory
    {
        public abstract Doc CreateDoc(string pathName);
    }
}
