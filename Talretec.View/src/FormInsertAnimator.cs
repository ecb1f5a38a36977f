/*
 * Overlays a view with a single form, drawn through FormsPainter at the given scale, while its
 * height shrinks in from five times its size to normal over 0.2 seconds. The constructor does all
 * the work: it adds the adorner to the view's adorner layer, puts an animatable ScaleTransform in
 * place and starts the animation. When the animation ends, ani_Completed raises the bubbling
 * AnimationCompleted event from the adorner and then takes it off the layer, so each instance
 * plays once.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Talretec.Type;
using Talretec.ViewModel.Drawing;

namespace Talretec.View
{
    internal class FormInsertAnimator : Adorner
    {
        /// <summary>
        /// Raised with this adorner as source once the insert animation finishes; handlers added
        /// through AnimationCompleted run before the adorner is removed from its layer.
        /// </summary>
        public static readonly RoutedEvent AnimationCompletedEvent = EventManager.RegisterRoutedEvent(
            "AnimationCompleted",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(FormInsertAnimator));



        private FrameworkElement view;
        private FrameworkElement View
        {
            get
            {
                return view;
            }
            set
            {
                Debug.AssertThrow(value != null, eErrorCode.NullArgument);

                view = value;
            }
        }

        private FormViewModel formViewModel;
        private FormViewModel FormViewModel
        {
            get
            {
                return formViewModel;
            }
            set
            {
                Debug.AssertThrow(value != null, eErrorCode.NullArgument);

                formViewModel = value;
            }
        }

        private Pair<float, float> scale;
        private Pair<float, float> Scale
        {
            get
            {
                return scale;
            }
            set
            {
                Debug.AssertThrow(value != null, eErrorCode.NullArgument);

                scale = value;
            }
        }



        public event RoutedEventHandler AnimationCompleted
        {
            add { AddHandler(AnimationCompletedEvent, value); }
            remove { RemoveHandler(AnimationCompletedEvent, value); }
        }



        private FormInsertAnimator(
            FrameworkElement view,
            FormViewModel formViewModel,
            Pair<float, float> scale)
            : base(view)
        {
            Debug.AssertThrow(view != null, eErrorCode.NullArgument);



            this.View = view;
            this.FormViewModel = formViewModel;
            this.Scale = scale;



            // With no adorner layer above the view the adorner is never shown, but the animation
            // below is still started.
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.View);

            if (adornerLayer != null)
            {
                adornerLayer.Add(this);
            }



            // The default LayoutTransform is the frozen identity transform, which cannot be
            // animated, so a fresh ScaleTransform is put in place unless one is already set.
            if ((LayoutTransform is ScaleTransform) == false)
            {
                LayoutTransform = new ScaleTransform();
            }

            var animation = new DoubleAnimation();
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            // Ratios of 0.33 each speed up over the first third, run steady in the middle and slow
            // down over the last third.
            animation.AccelerationRatio = 0.33;
            animation.DecelerationRatio = 0.33;
            // ScaleY runs from 5 to 1, so a form drawn 40 units tall starts at 200 and settles at
            // 40.
            animation.From = 5;
            animation.To = 1;
            animation.Completed += new EventHandler(ani_Completed);

            LayoutTransform.BeginAnimation(ScaleTransform.ScaleYProperty, animation, HandoffBehavior.Compose);
        }
        public static FormInsertAnimator Create(
            FrameworkElement view,
            FormViewModel formViewModel,
            Pair<float, float> scale)
        {
            return new FormInsertAnimator(view, formViewModel, scale);
        }



        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            FormsPainter.Draw(
                drawingContext,
                FormViewModel,
                Scale);
        }
        /// <summary>
        /// Raising the event before removal lets handlers still find the adorner in the layer; if
        /// the layer is gone by then, only the event is raised.
        /// </summary>
        private void ani_Completed(object sender, EventArgs e)
        {
            var routedEventArgs = new RoutedEventArgs(FormInsertAnimator.AnimationCompletedEvent, this);
            this.RaiseEvent(routedEventArgs);

            var adornerLayer = AdornerLayer.GetAdornerLayer(this.View);
            if (adornerLayer == null)
            {
                return;
            }
            adornerLayer.Remove(this);
        }
    }
}
