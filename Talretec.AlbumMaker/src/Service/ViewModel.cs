/*
 * Builds and maintains the list items the view binds to: the photo catalog, the album list, and
 * each album's photos keyed by album id. Creating the single instance shows a wait dialog and
 * loads the catalog and then the albums on a BackgroundWorker. When the load finishes, it binds
 * itself to CatalogObserver and AlbumObserver, closes the dialog, reports any load error and
 * raises LoadCompleted. From then on, the ICatalogChanged and IAlbumChanged callbacks update the
 * collections to match each data change, then pass the change on through the matching Photo* or
 * Album* event.
 */
using Talretec.AlbumMaker.DataAccess;
using Talretec.AlbumMaker.DataLogic;
using Talretec.AlbumMaker.Model;
using Talretec.AlbumMaker.Util;
using Talretec.AlbumMaker.View;
using Talretec.Control;
using Talretec.Type;
using Talretec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Talretec.AlbumMaker.Service
{
    /// <summary>
    /// View Model
    /// </summary>
    internal class ViewModel : ICatalogChanged, IAlbumChanged
    {
        /// <summary>
        /// Shown in the constructor before the worker starts, and closed when the worker completes.
        /// </summary>
        private WaitDialog waitDlg;
        /// <summary>
        /// These are the backing delegates for the explicit events. Each is null until something
        /// subscribes.
        /// </summary>
        private EventHandler loadCompleted;
        private AddedEventHandler albumAdded;
        private DeletedEventHandler albumDeleted;
        private AlbumUpdatedEventHandler albumUpdated;
        private AddedEventHandler photoAdded;
        private DeletedEventHandler photoDeleted;
        private UpdatedEventHandler photoUpdated;

        public event EventHandler LoadCompleted
        {
            add { loadCompleted += value; }
            remove { loadCompleted -= value; }
        }

        /// <summary>
        /// Created lazily, and creation starts the background load. The collections stay empty or
        /// partly filled until LoadCompleted fires.
        /// </summary>
        private static ViewModel instance = null;

        public static ViewModel Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ViewModel();
                }
                return instance;
            }
        }

        /// <summary>
        /// Runs LoadCatalog and LoadAlbums away from the thread that created the instance.
        /// </summary>
        private BackgroundWorker loadWorker = new BackgroundWorker();

        /// <summary>
        /// 선택된 사진
        /// </summary>
		public MTObservableCollection<PhotoListBoxItem> SelectedImages = new MTObservableCollection<PhotoListBoxItem>();

        /// <summary>
        /// 사진 목록
        /// </summary>
		public MTObservableCollection<PhotoListBoxItem> Catalog = new MTObservableCollection<PhotoListBoxItem>();

        /// <summary>
        /// 앨범 목록
        /// </summary>
		public MTObservableCollection<PhotoListBoxItem> Albums = new MTObservableCollection<PhotoListBoxItem>();

        /// <summary>
        /// 앨범별 사진
        /// </summary>
		public Dictionary<string, MTObservableCollection<PhotoListBoxItem>> PhotosInAlbum =
			new Dictionary<string, MTObservableCollection<PhotoListBoxItem>>();

        private ViewModel()
        {
            // Both handlers are attached before RunWorkerAsync is called, so the completion cannot
            // be missed.
            loadWorker.DoWork += loadWorker_DoWork;
            loadWorker.RunWorkerCompleted += loadWorker_RunWorkerCompleted;

            waitDlg = new WaitDialog();
            waitDlg.Show();

            // Returns at once while the loading continues in the background.
            loadWorker.RunWorkerAsync();
        }

        /// <summary>
        /// The catalog is loaded before the albums. Any exception thrown here arrives as e.Error in
        /// the completed handler.
        /// </summary>
        private void loadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            LoadCatalog();
            LoadAlbums();
        }

        private void loadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Binding happens only after the load, so change callbacks never work on half-filled
            // collections. It also happens when the load failed.
            CatalogObserver.Instance.Bind(this);
            AlbumObserver.Instance.Bind(this);

            if (waitDlg != null)
                waitDlg.Close();

            // A load error is shown in a dialog, and LoadCompleted is still raised afterwards.
            if (e.Error != null)
                new AppDialog(Manager.StringManager.GetString("IDS_Catalog"), e.Error.Message, Manager.StringManager.GetString("IDS_Confirm")).ShowDialog();

            // The event args are null, so handlers must not read them.
            if (loadCompleted != null)
                loadCompleted(this, null);
        }

        public event AddedEventHandler AlbumAdded
        {
            add { albumAdded += value; }
            remove { albumAdded -= value; }
        }
        public event DeletedEventHandler AlbumDeleted
        {
            add { albumDeleted += value; }
            remove { albumDeleted -= value; }
        }
        public event AlbumUpdatedEventHandler AlbumUpdated
        {
            add { albumUpdated += value; }
            remove { albumUpdated -= value; }
        }
        public event AddedEventHandler PhotoAdded
        {
            add { photoAdded += value; }
            remove { photoAdded -= value; }
        }
        public event DeletedEventHandler PhotoDeleted
        {
            add { photoDeleted += value; }
            remove { photoDeleted -= value; }
        }
        public event UpdatedEventHandler PhotoUpdated
        {
            add { photoUpdated += value; }
            remove { photoUpdated -= value; }
        }
        /// <summary>
        /// 앨범 불러오기
        /// </summary>
        private void LoadAlbums()
        {
            // Clearing first keeps a repeated load from duplicating album items.
            Albums.Clear();

            foreach (Album album in AlbumTransaction.Instance.GetAllAlbums().Values)
            {
                // Each album item is followed by a list of that album's photos, built from
                // CatalogTransaction.GetImages and decoded at 190 with index 0.
                Albums.Add(CreateItem(album));

                MTObservableCollection<PhotoListBoxItem> list = new MTObservableCollection<PhotoListBoxItem>();

                foreach (Image image in CatalogTransaction.Instance.GetImages(album.Id))
                {
                    list.Add(CreateItem(image));
                }

                // An existing list is replaced, because Dictionary.Add would throw on a key that
                // is already present.
                if (PhotosInAlbum.Keys.Contains(album.Id))
                {
                    PhotosInAlbum[album.Id] = list;
                }
                else
                {
                    PhotosInAlbum.Add(album.Id, list);
                }
            }
        }

        /// <summary>
        /// 사진 불러오기
        /// </summary>
        private void LoadCatalog()
        {
            Catalog.Clear();

            foreach (Image image in CatalogTransaction.Instance.GetAllImages().Values)
            {
                // Index is the 1-based position in Catalog. With three items already present, the
                // next one gets 4.
                Catalog.Add(CreateItem(image, Catalog.Count + 1));
            }
        }

        /// <summary>
        /// 앨범이 추가될 때
        /// </summary>
        /// <param name="albumId">앨범 번호</param>
        /// <param name="addedAlbum">추가된 앨범 데이터</param>
        private void OnAlbumAdded(string albumId, object addedAlbum)
        {
            if (albumAdded != null)
                albumAdded(albumId, addedAlbum);
        }

        /// <summary>
        /// 앨범이 업데이트될 때
        /// </summary>
        /// <param name="albumId">앨범 번호</param>
        /// <param name="updatedAlbum">업데이트된 앨범 데이터</param>
        private void OnAlbumUpdated(string albumId, AlbumUpdateType type, object updatedAlbum)
        {
            // Only the id, type and album are forwarded. The args from the album update are not.
            if (albumUpdated != null)
                albumUpdated(albumId, type, updatedAlbum);
        }

        /// <summary>
        /// 앨범이 삭제될 때
        /// </summary>
        /// <param name="albumId">앨범 번호</param>
        private void OnAlbumDeleted(string albumId)
        {
            if (albumDeleted != null)
                albumDeleted(albumId);
        }

        /// <summary>
        /// 사진이 추가될 때
        /// </summary>
        /// <param name="imageId">사진 번호</param>
        /// <param name="addedImage">추가된 사진 데이터</param>
        private void OnPhotoAdded(string imageId, object addedImage)
        {
            if (photoAdded != null)
                photoAdded(imageId, addedImage);
        }

        /// <summary>
        /// 사진이 업데이트될 때
        /// </summary>
        /// <param name="imageId">사진 번호</param>
        /// <param name="updatedImage">업데이트된 사진 데이터</param>
        private void OnPhotoUpdated(string imageId, object updatedImage)
        {
            if (photoUpdated != null)
                photoUpdated(imageId, updatedImage);
        }

        /// <summary>
        /// 사진이 삭제될 때
        /// </summary>
        /// <param name="imageId">사진 번호</param>
        private void OnPhotoDeleted(string imageId)
        {
            if (photoDeleted != null)
                photoDeleted(imageId);
        }

        /// <summary>
        /// 앨범 컬럼을 만든다.
        /// </summary>
        /// <param name="album">앨범</param>
        /// <returns>ListBoxItem</returns>
        public static PhotoListBoxItem CreateItem(Album album)
        {
            // The album item shows the cover image and a label placed 140 units down, with a
            // height of 60. ItemName is the album name, as in the update handler.
            return new PhotoListBoxItem(album.Id, InitUtil.CreateImage(DrawingUtil.GetAlbumCover(album.Id)))
			{
				// DataUtil.GetAlbumLabel is also used by the update and delete handlers, so the
				// label is rebuilt the same way each time.
				ItemName = album.Name,
				DateImageTaken = album.LastWriteTime,
				Label = DataUtil.GetAlbumLabel(album.Id),
				LabelHeight = 60,
				LabelMargin = new System.Windows.Thickness(0, 140, 0, 0)
			};
        }

        /// <summary>
        /// 사진 컬럼을 만든다.
        /// </summary>
        /// <param name="image">사진</param>
        /// <returns>ListBoxItem</returns>
        public static PhotoListBoxItem CreateItem(Image image)
        {
            // Album photo lists use a decode size of 190 and index 0, because their items carry no
            // catalog position.
            return CreateItem(image, 190, 0);
        }

        /// <summary>
        /// 메인뷰 사진 컬럼을 만든다.
        /// </summary>
        /// <param name="image">사진</param>
        /// <param name="index">인덱스</param>
        /// <returns>ListBoxItem</returns>
        public static PhotoListBoxItem CreateItem(Image image, int index)
        {
            return CreateItem(image, 190, index);
        }

        /// <summary>
        /// 사진 컬럼을 만든다.
        /// </summary>
        /// <param name="image">사진</param>
        /// <param name="decodedPixel">디코딩할 픽셀값</param>
        /// <param name="index">인덱스</param>
        /// <returns>ListBoxItem</returns>
        public static PhotoListBoxItem CreateItem(Image image, int decodedPixel, int index)
        {
            // ItemName is the file name taken from the path, so "photos/beach.jpg" becomes
            // "beach.jpg".
            return new PhotoListBoxItem(image.Id, InitUtil.CreateImage(image.Path, decodedPixel))
            {
                ItemName = Path.GetFileName(image.Path),
                DateImageTaken = DataUtil.GetDateImageTaken(image),
                Path = image.Path,
                Tags = image.Tags,
                Index = index
            };
        }

        /// <summary>
        /// Requires a non-null Image. The catalog item is added on the view's UI thread, and
        /// PhotoAdded is raised after Dispatcher.Invoke returns.
        /// </summary>
        void ICatalogChanged.Added(string imageId, object addedImage)
        {
            Debug.AssertThrow(addedImage != null, eErrorCode.InvalidArgument);
            Image image = addedImage as Image;
            Debug.AssertThrow(image != null, eErrorCode.InvalidArgument);

            AlbumMakerView.Instance.Dispatcher.Invoke(new Action(() =>
            {
                // Count is read inside the dispatched action, so the index reflects the items
                // already present. A catalog of 4 gives the new item 5.
                Catalog.Add(CreateItem(image, Catalog.Count + 1));
            }));

            OnPhotoAdded(imageId, addedImage);
        }

        /// <summary>
        /// Refreshes every place the image appears, all on the UI thread: the catalog item's fields
        /// and picture, the matching selected items, every album cover and label, and every album
        /// photo list containing the image. Pictures are rebuilt at each item's current
        /// ContentWidth.
        /// </summary>
        void ICatalogChanged.Updated(string imageId, object updatedImage)
        {
            Debug.AssertThrow(updatedImage != null, eErrorCode.InvalidArgument);
            Image image = updatedImage as Image;
            Debug.AssertThrow(image != null, eErrorCode.InvalidArgument);

            IEnumerable<PhotoListBoxItem> results = null;
            PhotoListBoxItem updateTarget = null;

            AlbumMakerView.Instance.Dispatcher.Invoke(new Action(() =>
            {
                // Only the first catalog item with this id is updated. Its Id is reassigned from
                // image.Id.
                results = Catalog.Where(i => i.Id == imageId);
                if (results != null && results.Count() != 0)
                {
                    updateTarget = results.First();

                    if (updateTarget != null)
                    {
                        updateTarget.Id = image.Id;
                        updateTarget.ItemName = Path.GetFileName(image.Path);
                        updateTarget.DateImageTaken = DataUtil.GetDateImageTaken(image);
                        updateTarget.Path = image.Path;
                        updateTarget.Tags = image.Tags;
                        updateTarget.Content = InitUtil.CreateImage(image.Path,
                            (int)updateTarget.ContentWidth, true);
                    }
                }

                results = SelectedImages.Where(i => i.Id == imageId);
                if (results != null && results.Count() != 0)
                {
                    foreach (PhotoListBoxItem item in results)
                    {
                        item.Content = InitUtil.CreateImage(image.Path,
                            (int)item.ContentWidth, true);
                    }
                }

                // Every album cover is regenerated, because nothing here records which albums use
                // this image as their cover.
                foreach (PhotoListBoxItem item in Albums)
                {
                    item.Content = InitUtil.CreateImage(DrawingUtil.GetAlbumCover(item.Id));
                }

                foreach (IList<PhotoListBoxItem> list in PhotosInAlbum.Values)
                {
                    results = list.Where(i => i.Id == imageId);
                    if (results != null && results.Count() != 0)
                    {
                        foreach (PhotoListBoxItem item in results)
                        {
                            item.Content = InitUtil.CreateImage(image.Path,
                                (int)item.ContentWidth, true);
                        }
                    }
                }
            }));

            // Dispatcher.Invoke is synchronous, so PhotoUpdated fires only after all the items
            // above have been refreshed.
            OnPhotoUpdated(imageId, updatedImage);
        }

        /// <summary>
        /// Removes the catalog item for the id, refreshes every album's cover and label, then
        /// prunes each album's photo list against the image ids that CatalogTransaction reports for
        /// that album.
        /// </summary>
        void ICatalogChanged.Deleted(string imageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId), eErrorCode.NullArgument);

            // The lookup runs on the calling thread before dispatching. First throws
            // InvalidOperationException when no catalog item has the id.
            PhotoListBoxItem target = Catalog.Where(i => i.Id == imageId).First();

            AlbumMakerView.Instance.Dispatcher.Invoke(new Action(() =>
            {
                Catalog.Remove(target);

                foreach (PhotoListBoxItem item in Albums)
                {
                    item.Content = InitUtil.CreateImage(DrawingUtil.GetAlbumCover(item.Id));
                    item.Label = DataUtil.GetAlbumLabel(item.Id);
                }

                foreach (string key in PhotosInAlbum.Keys)
                {
                    // The current image data for this album is the reference list; any item not
                    // found in it is dropped.
                    IList<Image> photosInAlbum = CatalogTransaction.Instance.GetImages(key);

                    // Walks backwards so that removing an item does not shift the ones not yet
                    // visited. With 3 items, removing index 2 and then index 0 leaves the right
                    // one.
                    for (int i = PhotosInAlbum[key].Count - 1; i >= 0; i--)
                    {
                        PhotoListBoxItem item = PhotosInAlbum[key][i];

                        var result = from p in photosInAlbum where p.Id == item.Id select p;

                        if (result.ToArray().Length == 0)
                        {
                            PhotosInAlbum[key].Remove(item);
                        }
                    }
                }
            }));

            OnPhotoDeleted(imageId);
        }

        /// <summary>
        /// Requires a non-null Album. On the UI thread it appends the album item and builds the
        /// album's photo list, then raises AlbumAdded.
        /// </summary>
        void IAlbumChanged.Added(string albumId, object addedAlbum)
        {
            Debug.AssertThrow(addedAlbum != null, eErrorCode.InvalidArgument);
            Album album = addedAlbum as Album;
            Debug.AssertThrow(album != null, eErrorCode.InvalidArgument);

            AlbumMakerView.Instance.Dispatcher.Invoke(new Action(() =>
            {
                Albums.Add(CreateItem(album));

                MTObservableCollection<PhotoListBoxItem> list = new MTObservableCollection<PhotoListBoxItem>();

                foreach (Image image in CatalogTransaction.Instance.GetImages(albumId))
                {
                    list.Add(CreateItem(image));
                }

                // Dictionary.Add throws if a list already exists for this album id.
                PhotosInAlbum.Add(album.Id, list);
            }));

            OnAlbumAdded(albumId, addedAlbum);
        }

        /// <summary>
        /// Updates the existing album item in place with a new cover, name, date and label, then
        /// adjusts that album's photo list by type. PhotoAdded expects args[0] to be a list of new
        /// image ids to append. PhotoChanged expects args[0] as the old id and args[1] as the new
        /// id. PhotoRemoved re-checks the list against the album's current images. This handler
        /// does not go through the Dispatcher.
        /// </summary>
        void IAlbumChanged.Updated(string albumId, AlbumUpdateType type, object updatedAlbum, params object[] args)
        {
            Album album = updatedAlbum as Album;
            Debug.AssertThrow(album != null, eErrorCode.InvalidArgument);

            // First throws InvalidOperationException when no album item has this id.
            int index = Albums.IndexOf(Albums.Where(i => i.Id == album.Id).First());

            Albums[index].Id = album.Id;
            Albums[index].Content = InitUtil.CreateImage(DrawingUtil.GetAlbumCover(album.Id));
            Albums[index].ItemName = album.Name;
            Albums[index].DateImageTaken = album.LastWriteTime;
            Albums[index].Label = DataUtil.GetAlbumLabel(album.Id);

            // Albums without a photo list only get their album item refreshed.
            if (PhotosInAlbum.ContainsKey(album.Id))
            {
                if (type == AlbumUpdateType.PhotoAdded)
                {
                    // Each id is looked up in CatalogTransaction and appended at the end, with
                    // index 0.
                    IList<string> addedImageIDList = args[0] as IList<string>;
                    foreach (string addedImageID in addedImageIDList)
                    {
                        Image addedImage = CatalogTransaction.Instance.GetImage(addedImageID);
                        PhotosInAlbum[albumId].Add(CreateItem(addedImage));
                    }
                }
                else if (type == AlbumUpdateType.PhotoChanged)
                {
                    string beforeId = args[0] as string;
                    string afterId = args[1] as string;

                    int pos = -1;
                    // Scans from the end and stops at the last item with the old id. Only that one
                    // occurrence is replaced.
                    for (int i = PhotosInAlbum[album.Id].Count - 1; i >= 0; i--)
                    {
                        PhotoListBoxItem item = PhotosInAlbum[album.Id][i];
                        if (item.Id.Equals(beforeId))
                        {
                            PhotosInAlbum[album.Id].Remove(item);
                            // The removed item's position is kept so the new photo takes the same
                            // slot. An old id at index 2 of 5 puts the replacement at index 2.
                            pos = i;
                            break;
                        }
                    }
                    Image afterImage = CatalogTransaction.Instance.GetImage(afterId);
                    PhotosInAlbum[album.Id].Insert(pos, CreateItem(afterImage));
                }
                else if (type == AlbumUpdateType.PhotoRemoved)
                {
                    IList<Image> photosInAlbum = CatalogTransaction.Instance.GetImages(album.Id);

                    // Reverse iteration makes removal during the loop safe, in the same way as in
                    // the catalog Deleted handler.
                    for (int i = PhotosInAlbum[album.Id].Count - 1; i >= 0; i--)
                    {
                        PhotoListBoxItem item = PhotosInAlbum[album.Id][i];

                        var result = from p in photosInAlbum where p.Id == item.Id select p;

                        if (result.ToArray().Length == 0)
                        {
                            PhotosInAlbum[album.Id].Remove(item);
                        }
                    }
                }
            }

            // The args are used above but not passed on to subscribers.
            OnAlbumUpdated(albumId, type, updatedAlbum);
        }

        /// <summary>
        /// Removes the album item and its photo list, then raises AlbumDeleted.
        /// </summary>
        void IAlbumChanged.Deleted(string albumId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(albumId), eErrorCode.NullArgument);

            var result = from i in Albums where i.Id == albumId select i;

            // First throws InvalidOperationException when no album item has this id.
            PhotoListBoxItem target = result.First();

            Albums.Remove(target);

            // Dictionary.Remove simply returns false when no list exists for the id.
            PhotosInAlbum.Remove(albumId);

            OnAlbumDeleted(albumId);
        }
    }
}
