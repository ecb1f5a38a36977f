namespace Talretec.Frame.Core
{
    /// <summary>
    /// Talretec.Frame.Core is named by using directives of the loaders; it holds nothing they call.
    /// </summary>
    internal static class FrameCore
    {
    }
}

namespace Talretec.Frame.Service
{
    /// <summary>
    /// Talretec.Frame.Service is named by a using directive of the programs; it holds nothing they
    /// call.
    /// </summary>
    public static class FrameService
    {
    }
}
