namespace Talretec.AlbumMaker.App
{
    using System.Windows;
    using Talretec.AlbumMaker.View;
    using Talretec.Frame;

    /// <summary>
    /// Defines the <see cref="ViewAdaptor" />.
    /// </summary>
    /// <seealso cref="Talretec.Frame.View" />
    internal sealed class ViewAdaptor : Talretec.Frame.View
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewAdaptor"/> class.
        /// </summary>
        public ViewAdaptor()
        {
            // All adaptors share the one view instance.
            this.RealView = AlbumMakerView.Instance;
        }

        /// <summary>
        /// Gets the RealView.
        /// </summary>
        public AlbumMakerView RealView { get; private set; }

        /// <summary>
        /// Gets the content of the UI elem.
        /// </summary>
        /// <returns></returns>
        public override UIElement GetContent()
        {
            return this.RealView;
        }

        /// <summary>
        /// Scrolls the specified point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// true is Success.
        /// </returns>
        public override bool Scroll(Point point)
        {
            // Scrolling is not handled here but still reports success.
            return true;
        }

        /// <summary>
        /// Shows the specified show.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public override void Show(bool show)
        {
        }
    }
}
