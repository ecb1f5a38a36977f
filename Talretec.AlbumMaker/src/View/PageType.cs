namespace Talretec.AlbumMaker.View
{
    /// <summary>
    /// The kinds of page AlbumMakerView shows; None is the empty page shown while the linked mode
    /// picks its photos.
    /// </summary>
    public enum PageType
    {
        None,
        Start,
        AlbumList,
        AlbumEdit,
        PhotoList,
        PhotoEdit
    }
}
