namespace Talretec.AlbumMaker.Model
{
    /// <summary>
    /// Defines the <see cref="ImageLayout" />
    /// </summary>
    public sealed class ImageLayout
    {
        /// <summary>
        /// Defines the LayoutInfo
        /// </summary>
        public LayoutInfo LayoutInfo;

        /// <summary>
        /// Defines the FrameImageId
        /// </summary>
        public string FrameImageId;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageLayout"/> class.
        /// </summary>
        /// <param name="layoutInfo">The layoutInfo<see cref="LayoutInfo"/></param>
        public ImageLayout(LayoutInfo layoutInfo)
        {
            // Only the layout is set here; FrameImageId stays null until a caller assigns it.
            LayoutInfo = layoutInfo;
        }
    }
}
