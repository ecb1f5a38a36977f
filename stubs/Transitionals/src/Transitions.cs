// Stand-in for the third-party Transitionals library (assembly "Transitionals"): see Transition.cs.
// Each class only names the transition; none plays an animation.
namespace Transitionals.Transitions
{
    public class DiagonalWipeTransition : Transition { }
    public class ExplosionTransition : Transition { }
    public class FadeAndBlurTransition : Transition { }
    public class FlipTransition : Transition { }
    public class HorizontalBlindsTransition : Transition { }
    public class HorizontalWipeTransition : Transition { }
    public class PageTransition : Transition { }
    public class ReverseSlideTransition : Transition { }
    public class RollTransition : Transition { }
    public class RotateTransition : Transition { }
    public class SlideTransition : Transition { }
    public class StarTransition : Transition { }
    public class TranslateTransition : Transition { }
}
