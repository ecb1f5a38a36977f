/*
 * Provides one shared instance that reads layout data from LayoutDataHandler.Instance. It is
 * created on the first access to Instance. Requests for a single album layout or frame image first
 * assert that the id is non-null and non-empty, then pass it on unchanged.
 */
#region

using Talretec.AlbumMaker.DataAccess;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.View;
using Talretec.Type;
using Talretec.Util;

#endregion

namespace Talretec.AlbumMaker.DataLogic
{
    public sealed class LayoutTransaction
    {
        #region --- instance ---

        /// <summary>
        /// This stays null until Instance is first read, and the getter then creates it without any
        /// locking.
        /// </summary>
        private static LayoutTransaction instance = null;

        public static LayoutTransaction Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LayoutTransaction();
                }
                return instance;
            }
        }

        #endregion

        #region --- member variables ---

        /// <summary>
        /// This is captured once, when the single LayoutTransaction instance is constructed.
        /// </summary>
        private LayoutDataHandler data = LayoutDataHandler.Instance;

        #endregion

        #region --- constructor ---

        private LayoutTransaction()
        {
        }

        #endregion

        #region --- SelectLayouts ---

        public Layouts GetLayouts()
        {
            return data.SelectLayouts();
        }

        #endregion

        #region --- GetAlbumLayout ---

        public AlbumLayout GetAlbumLayout(string albumLayoutId)
        {
            // A null or empty id fails this assertion with ARGUMENT_NULL before any data access.
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumLayoutId), eErrorCode.ARGUMENT_NULL);

            return data.SelectAlbumLayout(albumLayoutId);
        }

        #endregion

        #region --- SelectFrameImage ---

        public FrameImage GetFrameImage(string frameImageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(frameImageId), eErrorCode.ARGUMENT_NULL);

            return data.SelectFrameImage(frameImageId);
        }

        #endregion
    }
}
