namespace Talretec.AlbumMaker.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Talretec.AlbumMaker.DataLogic;
    using Talretec.AlbumMaker.Model;
    using Talretec.AlbumMaker.Filter.Pipe;
    using Talretec.Type;
    using Talretec.Util;
    
    /// <summary>
    /// Defines the <see cref="CatalogDataHandler" /> in data-level.
    /// </summary>
    internal sealed class CatalogDataHandler
    {
        /// <summary>
        /// Defines the catalog
        /// </summary>
        private Catalog catalog;

        /// <summary>
        /// Defines the CatalogDataHandler
        /// </summary>
        private static CatalogDataHandler instance = null;
        
        /// <summary>
        /// Defines the added handlers
        /// </summary>
        private AddedEventHandler added;

        /// <summary>
        /// Defines the deleted handlers
        /// </summary>
        private DeletedEventHandler deleted;

        /// <summary>
        /// Defines the updated handlers
        /// </summary>
        private UpdatedEventHandler updated;

        /// <summary>
        /// Gets the Instance
        /// </summary>
        public static CatalogDataHandler Instance
        {
            // Lazy singleton with no lock; the first get loads the catalog from disk, so the first
            // touch should come from one thread.
            get
            {
                if (instance == null)
                {
                    instance = new CatalogDataHandler();
                }

                return instance;
            }
        }

        /// <summary>
        /// Defines the Added
        /// </summary>
        public event AddedEventHandler Added
        {
            // The add and remove accessors lock on this instance, so subscribing from several
            // threads does not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.added += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.added -= value; }
        }

        /// <summary>
        /// Defines the Deleted
        /// </summary>
        public event DeletedEventHandler Deleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.deleted += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.deleted -= value; }
        }

        /// <summary>
        /// Defines the Updated
        /// </summary>
        public event UpdatedEventHandler Updated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.updated += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.updated -= value; }
        }

        /// <summary>
        /// The InsertTag
        /// </summary>
        /// <param name="imageId">The imageId<see cref="string"/></param>
        /// <param name="tagName">The tagName<see cref="string"/></param>
        public void InsertTag(string imageId, string tagName)
        {
            var list = new System.Collections.Generic.List<string>();
            list.Add(imageId);
            this.InsertTag(list, tagName);
        }

        /// <summary>
        /// The InsertTag
        /// </summary>
        /// <param name="imageIds">The imageIds<see cref="IList{string}"/></param>
        /// <param name="tagName">The tagName<see cref="string"/></param>
        public void InsertTag(IList<string> imageIds, string tagName)
        {
            // The count check always passes; an empty list changes nothing but the catalog is
            // still saved.
            Debug.AssertThrow(imageIds != null);
            Debug.AssertThrow(imageIds.Count >= 0);
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(tagName));

            foreach (string imageId in imageIds)
            {
                // An id not in the catalog is skipped; the other ids are still tagged and the
                // catalog is saved.
                if (!this.IsExistImage(imageId))
                {
                    continue;
                }

                // A tag already on an image is not added twice and raises no update for that
                // image.
                if (!this.catalog.Images[imageId].Tags.Contains(tagName))
                {
                    this.catalog.Images[imageId].Tags.Add(tagName);

                    this.OnUpdated(imageId, catalog.Images[imageId]);
                }
            }

            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The DeleteTag
        /// </summary>
        /// <param name="imageId">The imageId<see cref="string"/></param>
        /// <param name="tagName">The tagName<see cref="string"/></param>
        public void DeleteTag(string imageId, string tagName)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId));
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(tagName));

            if (!this.IsExistImage(imageId))
            {
                return;
            }

            // Removing a tag the image lacks is a no-op that neither raises an update nor saves.
            if (this.catalog.Images[imageId].Tags.Contains(tagName))
            {
                this.catalog.Images[imageId].Tags.Remove(tagName);

                this.OnUpdated(imageId, catalog.Images[imageId]);
                DocumentManager.SaveCatalog(this.catalog);
            }
        }

        /// <summary>
        /// The DeleteTag
        /// </summary>
        /// <param name="imageId">The imageId<see cref="string"/></param>
        /// <param name="tagNames">The tagNames<see cref="IEnumerable{string}"/></param>
        public void DeleteTag(string imageId, IEnumerable<string> tagNames)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId));
            Debug.AssertThrow(tagNames != null);

            if (!this.IsExistImage(imageId))
            {
                return;
            }

            bool isModified = false;
            foreach (string tagName in tagNames)
            {
                if (this.catalog.Images[imageId].Tags.Contains(tagName))
                {
                    this.catalog.Images[imageId].Tags.Remove(tagName);
                    isModified = true;
                }
            }

            // One update and one save cover all removed tags; if none matched, nothing is raised
            // or saved.
            if (isModified)
            {
                this.OnUpdated(imageId, catalog.Images[imageId]);
                DocumentManager.SaveCatalog(this.catalog);
            }
        }

        /// <summary>
        /// The DeleteAllTags
        /// </summary>
        /// <param name="imageId">The imageId<see cref="string"/></param>
        public void DeleteAllTags(string imageId)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(imageId));

            if (!this.IsExistImage(imageId))
            {
                return;
            }

            // Raises an update and saves even when the image had no tags.
            this.catalog.Images[imageId].Tags.Clear();

            this.OnUpdated(imageId, catalog.Images[imageId]);
            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The InsertImage
        /// </summary>
        /// <param name="image">The image<see cref="Image"/></param>
        public void InsertImage(Image image)
        {
            Debug.AssertThrow(image != null);

            // Dictionary.Add throws when the id is already in the catalog, so a duplicate id never
            // overwrites an existing image.
            this.catalog.Images.Add(image.Id, image);

            this.OnAdded(image.Id, image);
            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The UpdateImage
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        public void UpdateImage(string id)
        {
            // No save happens here; this only tells listeners, and passes null data when the id or
            // path is not found.
            this.OnUpdated(id, this.SelectImage(id));
        }

        /// <summary>
        /// The UpdateImagePath
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        /// <param name="oldPath">The oldPath<see cref="string"/></param>
        /// <param name="newPath">The newPath<see cref="string"/></param>
        public void UpdateImagePath(string id, string oldPath, string newPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id));
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(newPath));

            if (!this.IsExistImage(id))
            {
                return;
            }

            // The source path wins when it matches oldPath; the copy path is only checked after
            // it, and a path matching neither changes nothing.
            if (this.catalog.Images[id].SourcePath.Equals(oldPath))
            {
                this.catalog.Images[id].SourcePath = newPath;
            }
            else if (this.catalog.Images[id].CopyPath != null && this.catalog.Images[id].CopyPath.Equals(oldPath))
            {
                this.catalog.Images[id].CopyPath = newPath;
            }
            else
            {
                return;
            }
            
            this.OnUpdated(id, catalog.Images[id]);
            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The UpdateImageCopyPath
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        /// <param name="copyPath">The copyPath<see cref="string"/></param>
        public void UpdateImageCopyPath(string id, string copyPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id));
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(copyPath));

            if (!this.IsExistImage(id))
            {
                return;
            }

            // The copy path is replaced whatever it held before.
            this.catalog.Images[id].CopyPath = copyPath;
            this.OnUpdated(id, catalog.Images[id]);
            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The DeleteImage
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        public void DeleteImage(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id));

            if (!this.IsExistImage(id))
            {
                return;
            }

            // Removed from memory first, then listeners hear of it, then the catalog is saved.
            this.catalog.Images.Remove(id);
            this.OnDeleted(id);
            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The DeleteImages
        /// </summary>
        /// <param name="ids">The ids<see cref="IEnumerable{string}"/></param>
        public void DeleteImages(IEnumerable<string> ids)
        {
            Debug.AssertThrow(ids != null);

            // All removals finish before any delete event, so listeners see the catalog without
            // any of these images.
            foreach (string id in ids)
            {
                if (this.IsExistImage(id))
                {
                    this.catalog.Images.Remove(id);
                }
            }

            // A delete event is raised for every id given, including ids that were not in the
            // catalog.
            foreach (string id in ids)
            {
                this.OnDeleted(id);
            }

            DocumentManager.SaveCatalog(this.catalog);
        }

        /// <summary>
        /// The SelectAllImage
        /// </summary>
        /// <returns>The <see cref="Dictionary{string, Image}"/></returns>
        public Dictionary<string, Image> SelectAllImage()
        {
            // Hands back the live dictionary, not a copy; changes made through it skip events and
            // saving.
            return catalog.Images;
        }

        /// <summary>
        /// The SelectImage
        /// </summary>
        /// <param name="idOrPath">The idOrPath<see cref="string"/></param>
        /// <returns>The <see cref="Image"/></returns>
        public Image SelectImage(string idOrPath)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(idOrPath));

            // The value is tried as an id first and only then as a path, so a path equal to some
            // image id finds that image.
            Image resultImage = this.SelectImageById(idOrPath);
            if (resultImage != null)
            {
                return resultImage;
            }

            resultImage = this.SelectImageByPath(idOrPath);

            return resultImage;
        }

        /// <summary>
        /// The SelectImageById
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        /// <returns>The <see cref="Image"/></returns>
        public Image SelectImageById(string id)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(id));

            if (!this.IsExistImage(id))
            {
                return null;
            }

            return catalog.Images[id];
        }

        /// <summary>
        /// The SelectImageByPath
        /// </summary>
        /// <param name="path">The path<see cref="string"/></param>
        /// <returns>The <see cref="Image"/></returns>
        public Image SelectImageByPath(string path)
        {
            Debug.AssertThrow(!StringUtil.IsNullOrEmpty(path));

            foreach (var image in catalog.Images.Values)
            {
                // Linear scan; the first image whose Path matches exactly, case included, is
                // returned.
                if (image.Path.Equals(path))
                {
                    return image;
                }
            }

            return null;
        }

        /// <summary>
        /// The IsExistImage
        /// </summary>
        /// <param name="imageId">The imageId<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsExistImage(string imageId)
        {
            // A null or empty image table counts as "not found" rather than throwing.
            if (this.catalog.Images == null || this.catalog.Images.Count == 0)
            {
                return false;
            }

            if (!this.catalog.Images.ContainsKey(imageId))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The CatalogDataHandler
        /// </summary>
        private CatalogDataHandler()
        {
            // The catalog is loaded once when the singleton is made and kept in memory after that.
            this.catalog = DocumentManager.LoadCatalog();
        }

        /// <summary>
        /// The OnAdded
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        /// <param name="data">The data<see cref="object"/></param>
        private void OnAdded(string id, object data)
        {
            if (this.added != null)
            {
                this.added(id, data);
            }
        }

        /// <summary>
        /// The OnDeleted
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        private void OnDeleted(string id)
        {
            if (this.deleted != null)
            {
                this.deleted(id);
            }
        }

        /// <summary>
        /// The OnUpdated
        /// </summary>
        /// <param name="id">The id<see cref="string"/></param>
        /// <param name="data">The data<see cref="object"/></param>
        private void OnUpdated(string id, object data)
        {
            if (this.updated != null)
            {
                this.updated(id, data);
            }
        }
    }
}
