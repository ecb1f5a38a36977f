/*
 * Serves album layouts, frame images and sticker images from one layout set loaded when the single
 * instance is first requested. Every lookup reads that cached set; nothing here reloads it, so
 * layout file changes made after the first access are not seen.
 */
using System.Collections.Generic;
using Talretec.AlbumMaker.Filter.Pipe;
using Talretec.AlbumMaker.Model;

namespace Talretec.AlbumMaker.DataAccess
{
    internal sealed class LayoutDataHandler
    {
        #region Properties

        static LayoutDataHandler instance;

        /// <summary>
        /// Created lazily on first access; later calls return the same instance.
        /// </summary>
        public static LayoutDataHandler Instance
        {
            get
            {
                if (instance == null)
                    instance = new LayoutDataHandler();

                return instance;
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Creators        

        Layouts layouts;

        /// <summary>
        /// DocumentManager.LoadLayout runs only here, so the layout file is read once per process
        /// when Instance is first touched.
        /// </summary>
        private LayoutDataHandler()
        {
            layouts = DocumentManager.LoadLayout();
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Implementations      

        public Layouts SelectLayouts()
        {
            return layouts;
        }

        //////////////////////////////////////////////////////////////////////////
        #region AlbumLayout                       

        public Dictionary<string, AlbumLayout> SelectAllAlbumLayouts()
        {
            return layouts.AlbumLayouts;
        }

        public AlbumLayout SelectAlbumLayout(string id)
        {
            // Indexing the dictionary throws KeyNotFoundException for an unknown id rather than
            // returning null.
            return layouts.AlbumLayouts[id];
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region FrameImage                       

        public FrameImage SelectFrameImage(string id)
        {
            return layouts.FrameImages[id];
        }

        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region StickerImage                       

        public StickerImage SelectStickerImage(string id)
        {
            return layouts.StickerImages[id];
        }

        #endregion

        #endregion
    }
}
