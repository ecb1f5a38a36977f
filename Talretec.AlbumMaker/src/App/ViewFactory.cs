namespace Talretec.AlbumMaker.App
{
    using Talretec.Frame;
    using Talretec.AlbumMaker.View;

    /// <summary>
    /// Defines the <see cref="ViewFactory" />.
    /// </summary>
    /// <seealso cref="Talretec.Frame.ViewFactory" />
    internal sealed class ViewFactory : Talretec.Frame.ViewFactory
    {
        /// <summary>
        /// Create doc.
        /// </summary>
        /// <param name="pathName">The path name.</param>
        /// <returns>DocAdaptor.</returns>
        public override Doc CreateDoc(string pathName)
        {
            // The path name is ignored; every call gives a fresh adaptor.
            return new DocAdaptor();
        }

        /// <summary>
        /// Create view.
        /// </summary>
        /// <param name="pathName">The path name.</param>
        /// <returns>View adaptor.</returns>
        public override Talretec.Frame.View CreateView(string pathName)
        {
            // Every adaptor made here wraps the same single AlbumMakerView instance.
            return new ViewAdaptor();
        }
    }
}
