/*
 * Owns the list of open documents. Disposing it disposes every document in the list, which in turn
 * releases their layers, images and loaded streams, and then empties the list.
 */
using System;

using Talretec.Type;

namespace Talretec.PictureStyler.Model
{
    internal sealed class Docs : System.IDisposable
    {
        private List<Doc> collection = List<Doc>.Create();

        public List<Doc> Collection
        {
            get { return this.collection; }
        }

        private Docs()
        {
        }

        public static Docs Create()
        {
            return new Docs();
        }

        void System.IDisposable.Dispose()
        {
            foreach (Doc doc in this.Collection)
            {
                ((IDisposable)doc).Dispose();
            }

            this.Collection.Clear();
        }
    }
}
