/*
 * Base element that sizes itself to its derived class's content size times Zoom. Every Zoom change
 * calls ResetSize, which either sets Width and Height at once, when they are still unset or Zoom
 * is 0, or animates them from their current values over 0.2 seconds, or with zero duration when
 * IsZoomAnimationEnabled is off. With FlipAnimationEnabled the width starts from the current
 * height and the height from the current width. ResetSize is protected so derived classes can
 * resize after their content size changes.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;
using Talretec.Type;

namespace Talretec.View
{
    public abstract class ZoomableView : FrameworkElement
    {
        /// <summary>
        /// AffectsMeasure makes a zoom change trigger a new layout pass in addition to the resize
        /// done by the callback.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            "Zoom",
            typeof(float),
            typeof(ZoomableView),
            new FrameworkPropertyMetadata()
            {
                PropertyChangedCallback = Zoom_PropertyChanged,
                AffectsMeasure = true,
            });



        /// <summary>
        /// 내용물 폭 속성을 가져옵니다.
        /// </summary>
        public abstract float ContentsWidth
        {
            get;
        }

        /// <summary>
        /// 내용물 높이 속성을 가져옵니다.
        /// </summary>
        public abstract float ContentsHeight
        {
            get;
        }

        /// <summary>
        /// 확대 속성을 가져오거나 설정합니다.
        /// </summary>
        public float Zoom
        {
            get
            {
                return (float)GetValue(ZoomProperty);
            }
            set
            {
                SetValue(ZoomProperty, value);
            }
        }

        /// <summary>
        /// 뒤집어지는 기능을 가져오거나 설정합니다.
        /// </summary>
        public bool FlipAnimationEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 확대하는 기능을 가져오거나 설정합니다.
        /// </summary>
        public bool IsZoomAnimationEnabled
        {
            get;
            set;
        }



        protected ZoomableView()
            : base()
        {
            // Changing Zoom from its default of 0 fires the callback, so ResetSize reads the
            // abstract ContentsWidth and ContentsHeight before the derived constructor body has
            // run; Width is still unset then, so the size is set without animation.
            Zoom = 1;

            FlipAnimationEnabled = false;
            IsZoomAnimationEnabled = true;
        }



        private static void Zoom_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var zoomableView = d as ZoomableView;
            zoomableView.ResetSize();
        }

        protected void ResetSize()
        {
            // Content size and Zoom must be non-negative.
            Debug.AssertThrow(0 <= ContentsWidth, eErrorCode.OutOfRange);
            Debug.AssertThrow(0 <= ContentsHeight, eErrorCode.OutOfRange);
            Debug.AssertThrow(0 <= Zoom, eErrorCode.OutOfRange);



            // An unset size has no start value to animate from, and a zero zoom collapses at once.
            // Running animations are removed first because an animated value would hide the newly
            // set local values; for example, contents 400 by 300 at Zoom 1.5 give 600 by 450.
            if (Double.IsNaN(this.Width) == true ||
                Double.IsNaN(this.Height) == true ||
                Zoom == 0)
            {
                this.BeginAnimation(FrameworkElement.WidthProperty, null);
                this.BeginAnimation(FrameworkElement.HeightProperty, null);
                this.Width = ContentsWidth * Zoom;
                this.Height = ContentsHeight * Zoom;
                return;
            }



            var durationSeconds = 0.2f;
            // A zero duration still goes through the animation path, so a running size animation
            // is replaced and the new size applies at once.
            if (IsZoomAnimationEnabled == false)
            {
                durationSeconds = 0;
            }



            var widthAnimation = new DoubleAnimation();
            widthAnimation.Duration = new Duration(TimeSpan.FromSeconds(durationSeconds));
            widthAnimation.AccelerationRatio = 0.33;
            widthAnimation.DecelerationRatio = 0.33;

            // Starting the width from the height, and the height from the width below, makes the
            // element swap its sides as it resizes; from 600 by 450, width animates from 450 and
            // height from 600.
            if (FlipAnimationEnabled == true)
            {
                widthAnimation.From = this.Height;
            }
            else
            {
                widthAnimation.From = this.Width;
            }

            widthAnimation.To = ContentsWidth * Zoom;

            // SnapshotAndReplace hands off from any running size animation, so quick zoom changes
            // continue from the current animated value.
            this.BeginAnimation(FrameworkElement.WidthProperty, widthAnimation, HandoffBehavior.SnapshotAndReplace);



            var heightAnimation = new DoubleAnimation();
            heightAnimation.Duration = new Duration(TimeSpan.FromSeconds(durationSeconds));
            heightAnimation.AccelerationRatio = 0.33;
            heightAnimation.DecelerationRatio = 0.33;

            if (FlipAnimationEnabled == true)
            {
                heightAnimation.From = this.Width;
            }
            else
            {
                heightAnimation.From = this.Height;
            }

            heightAnimation.To = ContentsHeight * Zoom;

            this.BeginAnimation(FrameworkElement.HeightProperty, heightAnimation, HandoffBehavior.SnapshotAndReplace);
        }
    }
}
