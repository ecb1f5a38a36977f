namespace Talretec.AlbumMaker.DataLogic
{
    /// <summary>
    /// An item (catalog image or album) was added; data is the new item.
    /// </summary>
    public delegate void AddedEventHandler(string id, object data);

    /// <summary>
    /// An item (catalog image or album) was removed.
    /// </summary>
    public delegate void DeletedEventHandler(string id);

    /// <summary>
    /// A catalog image changed; data is the image after the change.
    /// </summary>
    public delegate void UpdatedEventHandler(string id, object data);

    /// <summary>
    /// An album changed; data is the album after the change, and args depend on the kind of change
    /// (see AlbumUpdateType).
    /// </summary>
    public delegate void AlbumUpdatedEventHandler(string albumId, AlbumUpdateType type, object data, params object[] args);

    /// <summary>
    /// What changed in an album.
    /// </summary>
    public enum AlbumUpdateType
    {
        /// <summary>Renamed.</summary>
        NameChanged,
        /// <summary>Laid out again on another album layout.</summary>
        ThemeChanged,
        /// <summary>Laid out again after photos whose files are gone were dropped.</summary>
        RefreshLayout,
        /// <summary>Photos added; args[0] is the list of their catalog ids.</summary>
        PhotoAdded,
        /// <summary>One photo replaced; args[0] is the old catalog id, args[1] the new one.</summary>
        PhotoChanged,
        /// <summary>Photos removed; args[0] is the list of their catalog ids.</summary>
        PhotoRemoved
    }

    /// <summary>
    /// Receives the catalog's changes (CatalogObserver.Bind).
    /// </summary>
    public interface ICatalogChanged
    {
        void Added(string id, object data);

        void Updated(string id, object data);

        void Deleted(string id);
    }

    /// <summary>
    /// Receives the albums' changes (AlbumObserver.Bind).
    /// </summary>
    public interface IAlbumChanged
    {
        void Added(string id, object data);

        void Updated(string albumId, AlbumUpdateType type, object data, params object[] args);

        void Deleted(string id);
    }
}
