namespace Talretec.View.Drawing
{
    /// <summary>
    /// Holds the namespace Talretec.View.Drawing, which PictureStyler imports (TitleActor.cs,
    /// UpdatePrev.cs) and takes no type from; a using directive in another assembly needs it to exist.
    /// </summary>
    internal static class DrawingNamespace
    {
    }
}
