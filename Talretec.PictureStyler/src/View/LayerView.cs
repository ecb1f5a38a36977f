/*
 * Zoomable WPF element that shows one picture layer. An ImageView draws the layer background with
 * a drop shadow, and a FormsView is drawn above it. SetViewModel binds the image to the layer's
 * Background, and WidthScale, HeightScale and Zoom to the view model. Changes to a scale, the
 * background, the forms transformation or collection, or the render size call ResetSize and push a
 * new Scale into the FormsViewModel, keeping forms aligned with the image. Arrange places both
 * children in one rectangle, shifted when forms extend above or left of the origin.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Data;
using Talretec.Type;
using Talretec.View;
using Talretec.PictureStyler.Service;
using Size = System.Windows.Size;
using Rect = System.Windows.Rect;

namespace Talretec.PictureStyler.View
{
  internal class LayerView : ZoomableView
  {
    /// <summary>
    /// Per-axis stretch factors of the layer; both start at 1 and are bound to the view model's
    /// WidthScale and HeightScale by SetViewModel.
    /// </summary>
    public static readonly DependencyProperty WidthScaleProperty;
    public static readonly DependencyProperty HeightScaleProperty;

    private ImageView imageView = ImageView.Create();
    public ImageView ImageView
    {
      get { return imageView; }
    }

    private FormsView formsView = FormsView.Create();
    public FormsView FormsView
    {
      get { return formsView; }
    }

    private Service.ViewModel viewModel = null;
    public Service.ViewModel ViewModel
    {
      get { return viewModel; }
      private set { viewModel = value; }
    }

    private LayerViewModel layerViewModel = null;
    public LayerViewModel LayerViewModel
    {
      get { return layerViewModel; }
      private set { layerViewModel = value; }
    }

    private Adorner editor = null;
    public Adorner Editor
    {
      get { return editor; }
      set
      {
        // When an adorner is already set but no adorner layer is found, the setter returns without
        // replacing it, so Editor keeps its old value.
        if (null != editor)
        {
          AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

          if (null == layer)
          {
            return;
          }

          layer.Remove(editor);
        }

        editor = value;

        // A new adorner is added only if an adorner layer exists at this moment; otherwise it is
        // stored without being shown.
        if (null != value)
        {
          AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

          if (null != layer)
          {
            layer.Add(editor);
          }
        }
      }
    }

    public AdornerLayer Layer { get; set; }

    /// <summary>
    /// Unscaled layer size in pixels, 0 by 0 with no layer model; it sizes both children in
    /// ArrangeOverride.
    /// </summary>
    private Talretec.Type.Size OriginPixelSize
    {
      get
      {
        if (null == LayerViewModel)
        {
          return Talretec.Type.Size.Create(0, 0);
        }

        return Talretec.Type.Size.Create(LayerViewModel.PixelWidth, LayerViewModel.PixelHeight);
      }
    }


    public override float ContentsWidth
    {
      get
      {
        if (null == LayerViewModel)
        {
          return 0f;
        }

        // Layer contents stretched by the width scale, e.g. 1000 wide at WidthScale 0.5 gives 500;
        // 0 with no layer model.
        return LayerViewModel.ContentsWidth * WidthScale;
      }
    }

    public override float ContentsHeight
    {
      get
      {
        if (null == LayerViewModel)
        {
          return 0f;
        }

        return LayerViewModel.ContentsHeight * HeightScale;
      }
    }

    public float WidthScale
    {
      get { return (float)GetValue(WidthScaleProperty); }
      set { SetValue(WidthScaleProperty, value); }
    }

    public float HeightScale
    {
      get { return (float)GetValue(HeightScaleProperty); }
      set { SetValue(HeightScaleProperty, value); }
    }

    static LayerView()
    {
      FrameworkPropertyMetadata widthScaleMetadata = new FrameworkPropertyMetadata();
      widthScaleMetadata.PropertyChangedCallback += new PropertyChangedCallback(WidthScale_PropertyChanged);
      WidthScaleProperty = DependencyProperty.Register("WidthScale", typeof(float), typeof(LayerView), widthScaleMetadata);

      FrameworkPropertyMetadata heightScaleMetadata = new FrameworkPropertyMetadata();
      heightScaleMetadata.PropertyChangedCallback += new PropertyChangedCallback(HeightScale_PropertyChanged);
      HeightScaleProperty = DependencyProperty.Register("HeightScale", typeof(float), typeof(LayerView), heightScaleMetadata);
    }

    private LayerView()
    {
      // Scales are set before Width and Height so the contents sizes multiply by 1; with no layer
      // model yet, both sizes start at 0.
      WidthScale = 1f;
      HeightScale = 1f;

      Width = ContentsWidth * Zoom;
      Height = ContentsHeight * Zoom;

      // Children must be registered as visual children to take part in layout and hit testing;
      // GetVisualChild and VisualChildrenCount expose the same two.
      AddVisualChild(ImageView);
      AddVisualChild(FormsView);

      System.Windows.Media.Effects.DropShadowEffect effect = new System.Windows.Media.Effects.DropShadowEffect();
      effect.BlurRadius = 5;
      effect.Color = Colors.Black;
      effect.Direction = 315;
      effect.Opacity = 0.35;
      effect.ShadowDepth = 5;

      ImageView.Effect = effect;
    }

    public static LayerView Create()
    {
      return new LayerView();
    }

    protected override Visual GetVisualChild(int index)
    {
      // Index order sets drawing order, so FormsView at index 1 is rendered above ImageView.
      if (0 == index) { return ImageView; }
      if (1 == index) { return FormsView; }

      return null;
    }

    protected override int VisualChildrenCount
    {
      get { return 2; }
    }

    protected override Size MeasureOverride(Size availableSize)
    {
      // Children are measured without limit so they report their natural size; the view reports
      // its own Width and Height regardless of availableSize.
      Size _infinity = new Size(double.PositiveInfinity, double.PositiveInfinity);

      ImageView.Measure(_infinity);
      FormsView.Measure(_infinity);

      return new Size(Width, Height);
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
      float left = 0f;
      float top = 0f;

      if (null != LayerViewModel && null != LayerViewModel.FormsViewModel.Bounds)
      {
        // Negative forms bounds shift both children right or down by that amount, so forms
        // reaching past the top-left edge stay inside the view; e.g. a Bounds.Left of -40 gives
        // left 40.
        if (0f > (float)LayerViewModel.FormsViewModel.Bounds.Left) { left = -LayerViewModel.FormsViewModel.Bounds.Left; }
        if (0f > (float)LayerViewModel.FormsViewModel.Bounds.Top) { top = -LayerViewModel.FormsViewModel.Bounds.Top; }
      }

      float x = 1;
      float y = 1;

      // Any zero factor keeps a 1:1 ratio and avoids dividing by zero.
      if (0f != ContentsWidth && 0f != ContentsHeight && 0f != WidthScale && 0f != HeightScale)
      {
        // ContentsWidth / WidthScale is the unscaled contents width, so x is displayed pixels per
        // unscaled unit. For example, Width 500 over contents of 1000 gives x 0.5, and a left of
        // 40 becomes an offset of 20.
        x = (float)(Width / (ContentsWidth / WidthScale));
        y = (float)(Height / (ContentsHeight / HeightScale));
      }

      // Both children share one rect, so the forms overlay lines up with the image pixel for
      // pixel.
      Rect rect = new Rect(left * x, top * y, OriginPixelSize.CX * x, OriginPixelSize.CY * y);
      ImageView.Arrange(rect);
      FormsView.Arrange(rect);

      return new Size(Width, Height);
    }

    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
      base.OnRenderSizeChanged(sizeInfo);

      // The forms scale follows the displayed size, so it is recomputed whenever the rendered size
      // changes.
      ResetFormsViewScale();
    }


    private static void WidthScale_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      LayerView layerView = d as LayerView;
      // The callback is registered only on LayerView, so d is a LayerView. ResetSize runs before
      // ResetFormsViewScale, so the scale reads Width after that call.
      layerView.ResetSize();

      layerView.ResetFormsViewScale();
    }

    private static void HeightScale_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      LayerView layerView = d as LayerView;
      layerView.ResetSize();

      layerView.ResetFormsViewScale();
    }

    private void LayerViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Debug.AssertThrow(null != e, eErrorCode.InvalidArgument);

      // Only a new background triggers a resize and redraw; other layer properties are ignored
      // here.
      if ("Background" == e.PropertyName)
      {
        ResetSize();
        InvalidateVisual();
      }
    }

    private void FormsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Debug.AssertThrow(null != e, eErrorCode.InvalidArgument);

      if ("Transformation" == e.PropertyName || "Collection" == e.PropertyName)
      {
        // Zoom animation is switched off only for this reset, so the resize that follows a forms
        // change runs with IsZoomAnimationEnabled false.
        IsZoomAnimationEnabled = false;
        // In fit-zoom mode the fit zoom is recomputed for the changed forms, and a Zoom change is
        // announced so bindings read the new value.
        if (true == ViewModel.IsFitZoom)
        {
          ViewModel.ResetFitZoom();     // 꼼수지만 결과가 잘나오므로 사용함.
          ViewModel.NotifyPropertyChanged("Zoom");
        }

        // Transformation 때문에 LayerView의 Size가 바뀌었을 수 있으므로 호출함..
        ResetSize();

        // Takes the forms scale from the view model's zoom instead of from the current Width.
        ResetFormsViewScaleUsingViewModel();

        IsZoomAnimationEnabled = true;
      }
    }

    private void ResetFormsViewScale()
    {
      // Any zero size or scale resets the forms scale to 1 by 1 instead of dividing by zero.
      if ((0 == OriginPixelSize.CX || 0 == OriginPixelSize.CY) ||
          (0d == Width || 0d == Height ||
          (0f == ContentsWidth || 0f == ContentsHeight || 0f == WidthScale || 0f == HeightScale)))
      {
        if (null != FormsView.FormsViewModel)
        {
          FormsView.FormsViewModel.Scale = Pair<float, float>.Create(1f, 1f);
        }
      }
      else
      {
        if (null != FormsView.FormsViewModel)
        {
          // Uses the same ratio as ArrangeOverride, so forms are scaled like the arranged image;
          // e.g. Width 500 over unscaled contents of 1000 gives 0.5.
          FormsView.FormsViewModel.Scale = Pair<float, float>.Create((float)Width / (ContentsWidth / WidthScale),
                                                                     (float)Height / (ContentsHeight / HeightScale));
        }
      }
    }
    /// <summary>
    /// Variant taking the factor as ViewModel.Zoom times each scale, e.g. Zoom 2 with WidthScale
    /// 0.5 gives 1. When the zero checks pass, ViewModel is non-null, because a non-zero
    /// ContentsWidth needs a LayerViewModel, and that is set only together with it.
    /// </summary>
    private void ResetFormsViewScaleUsingViewModel()
    {
      if ((0 == OriginPixelSize.CX || 0 == OriginPixelSize.CY) ||
          (0d == Width || 0d == Height ||
          (0f == ContentsWidth || 0f == ContentsHeight || 0f == WidthScale || 0f == HeightScale)))
      {
        if (null != FormsView.FormsViewModel)
        {
          FormsView.FormsViewModel.Scale = Pair<float, float>.Create(1f, 1f);
        }
      }
      else
      {
        if (null != FormsView.FormsViewModel)
        {
          FormsView.FormsViewModel.Scale = Pair<float, float>.Create(ViewModel.Zoom * WidthScale,
                                                                     ViewModel.Zoom * HeightScale);
        }
      }
    }

    public void SetViewModel(Service.ViewModel viewModel)
    {
      // The handler is detached from the old layer model first so a replaced model no longer calls
      // into this view; a new delegate instance removes it because delegates compare by target and
      // method.
      if (null != LayerViewModel)
      {
        LayerViewModel.PropertyChanged -= new PropertyChangedEventHandler(LayerViewModel_PropertyChanged);
      }

      ViewModel = viewModel;

      if (null == ViewModel)
      {
        LayerViewModel = null;
      }
      else
      {
        LayerViewModel = ViewModel.LayerViewModel;
        LayerViewModel.PropertyChanged += new PropertyChangedEventHandler(LayerViewModel_PropertyChanged);
      }

      // Existing bindings on the view (Zoom included) and on the image are cleared before new ones
      // are made, so the previous view model stops driving this view.
      BindingOperations.ClearAllBindings(this);
      BindingOperations.ClearAllBindings(ImageView);

      // 예전 View의 FormsView에 연결된 ViewModel 해제
      if (null != FormsView.FormsViewModel)
      {
        FormsView.FormsViewModel.PropertyChanged -= new PropertyChangedEventHandler(FormsViewModel_PropertyChanged);
      }

      if (null == LayerViewModel)
      {
        ImageView.Image = null;
        // With no layer model the image is emptied and the forms view is detached.
        FormsView.FormsViewModel = null;           // 등록됐을 지 모르는 FormsView 이벤트 처리 정리
      }
      else
      {
        // 새로운 View의 FormsView에도 ViewModel 연결
        FormsView.FormsViewModel = LayerViewModel.FormsViewModel;
        // The handler is attached after FormsViewModel is set, pairing with the removal above on
        // the next call.
        FormsView.FormsViewModel.PropertyChanged += new PropertyChangedEventHandler(FormsViewModel_PropertyChanged);

        // 새로운 ViewModel로 binding
        Binding binding = new Binding("Background");
        binding.Source = LayerViewModel;
        ImageView.SetBinding(ImageView.ImageProperty, binding);

        binding = new Binding("WidthScale");
        binding.Source = this.ViewModel;
        // Binding a scale fires its callback whenever the bound value differs from the current
        // one, which resets size and forms scale for the new model.
        this.SetBinding(WidthScaleProperty, binding);

        binding = new Binding("HeightScale");
        binding.Source = this.ViewModel;
        this.SetBinding(HeightScaleProperty, binding);

        binding = new Binding("Zoom");
        binding.Source = this.ViewModel;
        this.SetBinding(ZoomProperty, binding);
      }
    }
  }
}
