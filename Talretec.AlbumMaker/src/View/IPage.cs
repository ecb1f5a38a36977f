namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// A page that AlbumMakerView can show.
    /// </summary>
    public interface IPage
    {
        /// <summary>
        /// Fills the page from the context; false means the page could not be shown.
        /// </summary>
        bool LoadPage(PageContext context);
    }

    /// <summary>
    /// The photo page, with the view commands of its app bar.
    /// </summary>
    public interface IPhotoEditPage : IPage
    {
        /// <summary>
        /// Catalog id of the photo shown.
        /// </summary>
        string CurrentImageId { get; }

        void SizeToOriginal();

        void SizeToFit();

        void Rotate(double angle);
    }
}
