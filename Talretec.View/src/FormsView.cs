/*
 * Draws a FormsViewModel's forms through FormsPainter at a Scale that is data-bound to the view
 * model's own Scale, and redraws as the model reports changes. Collection and Transformation
 * notices cause a plain redraw, while CollectionAdd puts a FormInsertAnimator over this view for
 * the last form in the collection. When that animation ends the view redraws and reports
 * CollectionAddAnimationCompleted through its own PropertyChanged event.
 */
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Data;
using Talretec.Type;
using Talretec.ViewModel.Drawing;

namespace Talretec.View
{
    public class FormsView : FrameworkElement, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(
            "Scale",
            typeof(Type.Pair<float, float>),
            typeof(FormsView),
            new FrameworkPropertyMetadata()
            {
                PropertyChangedCallback = Scale_PropertyChanged,
            });



        private FormsViewModel formsViewModel;

        public FormsViewModel FormsViewModel
        {
            get
            {
                return formsViewModel;
            }
            set
            {
                // Clearing bindings first drops the Scale binding to the old view model, so only
                // the new one, if any, drives Scale.
                BindingOperations.ClearAllBindings(this);



                // The old model is unsubscribed so its later notices no longer redraw or animate
                // this view.
                if (formsViewModel != null)
                {
                    formsViewModel.PropertyChanged -= FormsViewModel_PropertyChanged;
                }

                formsViewModel = value;

                if (formsViewModel != null)
                {
                    formsViewModel.PropertyChanged += FormsViewModel_PropertyChanged;

                    var scaleBinding = new Binding("Scale");
                    scaleBinding.Source = formsViewModel;
                    this.SetBinding(FormsView.ScaleProperty, scaleBinding);
                }
            }
        }

        /// <summary>
        /// 크기 속성을 가져오거나 설정합니다.
        /// </summary>
        public Talretec.Type.Pair<float, float> Scale
        {
            get
            {
                return (Type.Pair<float, float>)GetValue(ScaleProperty);
            }
            set
            {
                SetValue(ScaleProperty, value);
            }
        }



        private FormsView()
        {
            // Scale starts at 1 by 1 so drawing is unscaled until a view model binding supplies
            // its own value.
            Scale = Talretec.Type.Pair<float, float>.Create(1, 1);
        }
        public static FormsView Create()
        {
            return new FormsView();
        }



        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(propertyName != null, eErrorCode.NullArgument);

            // Copying the handler to a local keeps the null check and the call on the same
            // delegate if a subscriber is removed in between.
            var eventHandler = PropertyChanged;

            if (eventHandler != null)
            {
                eventHandler(
                    this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }



        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Without a view model nothing is drawn.
            if (FormsViewModel == null)
            {
                return;
            }

            FormsPainter.Draw(
                drawingContext,
                FormsViewModel,
                Scale);
        }

        /// <summary>
        /// Scale is registered without AffectsRender, so this callback requests the redraw.
        /// </summary>
        private static void Scale_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var formsView = d as FormsView;
            formsView.InvalidateVisual();
        }
        private void FormsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.AssertThrow(e != null, eErrorCode.NullArgument);



            // Property names not matched here are ignored.
            if (e.PropertyName == "Collection")
            {
                InvalidateVisual();
            }

            else if (e.PropertyName == "CollectionAdd")
            {
                // The added form is taken to be the last item of Collection, so the collection
                // must hold at least one form when CollectionAdd is raised; the overlay is drawn
                // at this view's current Scale.
                var formInsertAnimator = FormInsertAnimator.Create(
                    this,
                    FormsViewModel.Collection[FormsViewModel.Collection.Count - 1],
                    Scale);
                formInsertAnimator.AnimationCompleted += formInsertAnimator_AnimationCompleted;
            }

            else if (e.PropertyName == "Transformation")
            {
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Runs once per inserted form after its animation ends, so listeners can tell when the
        /// insert animation has finished.
        /// </summary>
        private void formInsertAnimator_AnimationCompleted(object sender, RoutedEventArgs e)
        {
            InvalidateVisual();
            NotifyPropertyChanged("CollectionAddAnimationCompleted");
        }
    }
}
