// Stand-in for the third-party Transitionals library (assembly "Transitionals"): see Transition.cs.
using System.Windows;
using System.Windows.Controls;

namespace Transitionals.Controls
{
    /// <summary>
    /// Shows one piece of content and switches to new content at once when Content changes.
    /// The Transition is kept but not played, so IsTransitioning is always false.
    /// </summary>
    public class TransitionElement : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty =
            DependencyProperty.Register("Transition", typeof(Transition), typeof(TransitionElement), new PropertyMetadata(null));

        /// <summary>
        /// The transition named for the next content change.
        /// </summary>
        public Transition Transition
        {
            get { return (Transition)GetValue(TransitionProperty); }
            set { SetValue(TransitionProperty, value); }
        }

        /// <summary>
        /// True while a transition runs; content switches at once here, so it is never true.
        /// </summary>
        public bool IsTransitioning
        {
            get { return false; }
        }
    }
}
