// Stand-in for the third-party Transitionals library (assembly "Transitionals"), which is not
// available as a package. It holds only the members AlbumMaker uses. A transition here is a
// named marker; no animation is played: TransitionElement switches its content at once.
using System.Windows;

namespace Transitionals
{
    /// <summary>
    /// Base of all transitions. The stand-in carries no animation.
    /// </summary>
    public abstract class Transition : DependencyObject
    {
    }
}
