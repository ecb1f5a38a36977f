/*
 * Connects a view model to catalog data changes by subscribing its Added, Updated and Deleted
 * handlers to the matching CatalogDataHandler events.
 */
using Talretec.AlbumMaker.DataAccess;
using Talretec.Type;

namespace Talretec.AlbumMaker.DataLogic
{
    public sealed class CatalogObserver
    {
        #region Properties

        static CatalogObserver instance;

        public static CatalogObserver Instance
        {
            get
            {
                if (instance == null)
                    instance = new CatalogObserver();

                return instance;
            }
        }
        #endregion

        //////////////////////////////////////////////////////////////////////////
        #region Creators

        private CatalogObserver()
        {

        }
        #endregion

        #region Implementations

        public void Bind(ICatalogChanged viewModel)
        {
            // A null view model fails the assertion before any subscription is made.
            Debug.AssertThrow(viewModel != null, eErrorCode.NullReference);

            // Subscriptions add to the events' delegate lists, so binding the same view model
            // twice makes each change reach it twice.
            CatalogDataHandler.Instance.Added += viewModel.Added;
            CatalogDataHandler.Instance.Updated += viewModel.Updated;
            CatalogDataHandler.Instance.Deleted += viewModel.Deleted;
        }
        #endregion
    }
}
