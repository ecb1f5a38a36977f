/*
 * Connects a view model to album data changes by subscribing its Added, Updated and Deleted
 * handlers to the matching AlbumDataHandler events.
 */
using Talretec.AlbumMaker.DataAccess;
using Talretec.Type;

namespace Talretec.AlbumMaker.DataLogic
{
    public sealed class AlbumObserver
    {
        #region Properties

        static AlbumObserver instance;

        public static AlbumObserver Instance
        {
            get
            {
                if (instance == null)
                    instance = new AlbumObserver();

                return instance;
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Creators

        private AlbumObserver()
        {

        }
        #endregion

        #region Implementations

        public void Bind(IAlbumChanged viewModel)
        {
            // A null view model fails the assertion before any subscription is made.
            Debug.AssertThrow(viewModel != null, eErrorCode.NullReference);

            // Subscriptions add to the events' delegate lists, so binding the same view model
            // twice makes each change reach it twice.
            AlbumDataHandler.Instance.Added += viewModel.Added;
            AlbumDataHandler.Instance.Updated += viewModel.Updated;
            AlbumDataHandler.Instance.Deleted += viewModel.Deleted;
        }
        #endregion
    }
}
