/*
 * Draws an interactive overlay over a forms view. It shows selection borders, eight resize
 * handles, a rotation handle and a small menu for each selected form, plus half-transparent
 * previews of forms while they are being edited. A press runs HitTest, which records what was hit
 * in HitTestMode and HitTestViewModel. A press on a menu item raises MenuClicked at once. Any
 * other hit snapshots the selection's transforms into OriginTransforms and makes preview clones.
 * Each move past the system drag threshold rebuilds every clone's transform from its snapshot by
 * resizing, rotating or moving. Release either changes the selection or copies the clone
 * transforms into NewTransforms and raises TransformChanged, and it always clears the drag state.
 */
using Talretec.Type;
using Talretec.Util;
using Talretec.ViewModel.Drawing;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Rect = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Talretec.View
{
   public class FormsEditor : Adorner
   {
      #region Constant

      /// <summary>
      /// Records what a press landed on. Left through RightBottom are resize handles, Rotation is
      /// the rotation handle, Inner is a form body, MenuItem is a menu entry and None means nothing
      /// was hit.
      /// </summary>
      private enum eHitTestMode
      {
         None,
         Left,
         Top,
         Right,
         Bottom,
         LeftTop,
         LeftBottom,
         RightTop,
         RightBottom,
         Rotation,
         Center,
         Inner,
         MenuItem,
      }

      #endregion

      #region Variable

      /// <summary>
      /// Used both as the corner radius of the menu background and as the padding above the first
      /// and below the last menu item, because it is passed as topBottomSurplus. The handle circles
      /// use their own radius of 8.
      /// </summary>
      private static float radius = 7f;                                     // 조정점 반지름
      /// <summary>
      /// Side length of each square menu item, in device pixels.
      /// </summary>
      private static float itemSize = 8f;                                   // 메뉴 아이템의 크기
      /// <summary>
      /// Space on the left and on the right of the menu items inside the menu background.
      /// </summary>
      private static float widthItemSurplus = 4f;                           // 메뉴 아이템의 좌우 여분
      /// <summary>
      /// Vertical gap between two consecutive menu items.
      /// </summary>
      private static float heightItemSurplus = 10f;                         // 메뉴 아이템의 위아래 여분
      /// <summary>
      /// The menu background is sized for at least this many items, so a one-item menu still has
      /// the two-item height.
      /// </summary>
      private static int minMenuItemCount = 2;                              // 메뉴 아이템의 최소 개수
      private FormsViewModel formsViewModel;

      #endregion

      #region Property

      /// <summary>
      /// The adorned element's area at origin (0, 0), in device pixels. The element is cast to
      /// FrameworkElement to read its actual size.
      /// </summary>
      private RectF ViewRect
      {
         get
         {
            FrameworkElement element = AdornedElement as FrameworkElement;
            return RectF.Create(0f, 0f, (float)element.ActualWidth, (float)element.ActualHeight);
         }
      }

      /// <summary>
      /// Bounds of all forms in render units, or null when no view model is set. OnRender scales
      /// them to device units before using them.
      /// </summary>
      private RectF FormsBounds
      {
         get
         {
            if (FormsViewModel == null)
               return null;
            return FormsViewModel.Bounds;
         }
      }

      private FormSelector FormSelector
      {
         get
         {
            if (FormsViewModel == null)
               return null;
            return FormsViewModel.FormSelector;
         }
      }

      /// <summary>
      /// The setter first clears all bindings, which drops the Scale binding to the previous model.
      /// It then unhooks the old handlers before hooking the new ones, so a replaced model no
      /// longer triggers redraws. Only a non-null model gets a new Scale binding.
      /// </summary>
      public FormsViewModel FormsViewModel
      {
         private get { return formsViewModel; }
         set
         {
            BindingOperations.ClearAllBindings(this);
            if (formsViewModel != null)
            {
               formsViewModel.PropertyChanged -= FormsViewModel_PropertyChanged;
               formsViewModel.FormSelector.PropertyChanged -= FormSelector_PropertyChanged;
            }
            formsViewModel = value;
            if (formsViewModel != null)
            {
               formsViewModel.PropertyChanged += FormsViewModel_PropertyChanged;
               formsViewModel.FormSelector.PropertyChanged += FormSelector_PropertyChanged;
            }
            if (formsViewModel != null)
            {
               Binding binding = new Binding("Scale") { Source = formsViewModel };
               SetBinding(ScaleProperty, binding);
            }
         }
      }

      /// <summary>
      /// Scale
      /// </summary>
      public static readonly DependencyProperty ScaleProperty;
      /// <summary>
      /// Value1 is the horizontal factor and Value2 the vertical one; device coordinates are render
      /// coordinates multiplied by these. A change redraws the adorner through
      /// Scale_PropertyChanged.
      /// </summary>
      public Pair<float, float> Scale
      {
         get { return (Pair<float, float>)GetValue(ScaleProperty); }
         set { SetValue(ScaleProperty, value); }
      }

      /// <summary>
      /// Copies of each selected item's transformation taken at press time, in the same order as
      /// FormSelector.Collection and CloneFormViewModels. Every move step starts again from these
      /// copies, so changes do not build up from one step to the next.
      /// </summary>
      private List<Transformation> OriginTransforms { get; set; }
      /// <summary>
      /// 새 Transformations
      /// Note - TransformChanged event가 호출되어도 DB에 반영이 안될 경우에는 dispose 함에 유의해야 한다.
      /// </summary>
      public List<Transformation> NewTransforms { get; private set; }
      /// <summary>
      /// 대상 FormViewModel index List
      /// </summary>
      public List<int> TargetForms
      {
         // Asserts that a selector exists, then hands back the selector's own index list.
         get
         {
            Debug.AssertThrow(FormSelector != null, eErrorCode.stack_pointer);
            return FormSelector.FormIndexList;
         }
      }
      /// <summary>
      /// Preview copies of the selected forms, flagged IsInternalTransform. They are drawn at half
      /// opacity and rewritten on every move step while dragging.
      /// </summary>
      private List<FormViewModel> CloneFormViewModels { get; set; }
      /// <summary>
      /// Null when no press is being tracked. OnMouseUp returns early in that case, which also
      /// happens after a menu click.
      /// </summary>
      private PointF ButtonDownPos { get; set; }
      private bool IsButtonDowned { get; set; }
      /// <summary>
      /// Set once the pointer has moved past the drag threshold and not reset until release. It
      /// tells a click from a drag in OnMouseUp.
      /// </summary>
      private bool IsDragStarted { get; set; }
      private eHitTestMode HitTestMode { get; set; }
      private FormViewModel HitTestViewModel { get; set; }
      /// <summary>
      /// Device-space centre of the hit form's rectangle, taken at press time. Rotation angles are
      /// measured around this point.
      /// </summary>
      private PointF RotationCenter { get; set; }
      /// <summary>
      /// HitTest Menu index
      /// </summary>
      public int HitTestMenuIndex { get; private set; }

      #endregion

      #region Constuctor

      /// <summary>
      /// Registers both routed events as bubbling events, and registers Scale with a change
      /// callback that redraws the adorner.
      /// </summary>
      static FormsEditor()
      {
         TransformChangedEvent = EventManager.RegisterRoutedEvent("TransformChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(FormsEditor));
         MenuClickedEvent = EventManager.RegisterRoutedEvent("MenuClicked",
          RoutingStrategy.Bubble,
          typeof(RoutedEventHandler),
          typeof(FormsEditor));

         FrameworkPropertyMetadata meta = new FrameworkPropertyMetadata();
         meta.PropertyChangedCallback += new PropertyChangedCallback(Scale_PropertyChanged);
         ScaleProperty = DependencyProperty.Register("Scale", typeof(Pair<float, float>), typeof(FormsEditor), meta);
      }
      /// <summary>
      /// Private; instances are made through Create. The view's PropertyChanged is watched so a
      /// newly added form can be selected once its add animation ends.
      /// </summary>
      private FormsEditor(FormsView view)
         : base(view)
      {
         Debug.AssertThrow(view != null, eErrorCode.stack_pointer);
         view.PropertyChanged += FormsView_PropertyChanged;
      }

      #endregion

      #region Public Method

      public static FormsEditor Create(FormsView view)
      {
         return new FormsEditor(view);
      }

      #endregion

      #region Public Event

      // TransformChanged
      public event RoutedEventHandler TransformChanged
      {
         add { AddHandler(TransformChangedEvent, value); }
         remove { RemoveHandler(TransformChangedEvent, value); }
      }
      public static readonly RoutedEvent TransformChangedEvent;

      // Menu Clicked
      public event RoutedEventHandler MenuClicked
      {
         add { AddHandler(MenuClickedEvent, value); }
         remove { RemoveHandler(MenuClickedEvent, value); }
      }
      public static readonly RoutedEvent MenuClickedEvent;

      #endregion

      #region Override From AdornedChildElement

      /// <summary>
      /// Draws in three layers: an invisible fill, then selection decorations for each selected
      /// item, then the drag previews on top.
      /// </summary>
      protected override void OnRender(DrawingContext drawingContext)
      {
         // AdornedChildElement客 刊搬拭扁 康开 眉农
         RectF viewRect = ViewRect.Clone();
         if (FormsBounds != null)
         {
            RectF formsBoundsToDevice = RenderToDevice(FormsBounds);
            viewRect.Union(formsBoundsToDevice);
         }

         // 桂己 包拌乔
         {
            // A non-null fill with zero opacity is invisible but still takes part in hit testing.
            // The whole view area, widened to take in forms that extend beyond it, therefore
            // receives mouse events.
            SolidColorBrush brush = new SolidColorBrush(Colors.White) { Opacity = 0 };
            drawingContext.DrawRectangle(
                   brush,
                   null,
                   new Rect(viewRect.X, viewRect.Y, viewRect.Width, viewRect.Height));
         }

         // Form 急琶且 俺眉 弊府扁
         if (FormSelector != null)
         {
            // For each selected item this draws the border, a line from the Top handle to the
            // rotation handle, eight red handles of radius 8, the green rotation handle and
            // finally the menu.
            foreach (FormSelectItem item in FormSelector.Collection)
            {
               HandlePos handlePos = item.HandlePos;

               // Rect
               SolidColorBrush brush = new SolidColorBrush(Colors.White) { Opacity = 0.5 };
               Pen pen = new Pen(brush, 1.5);
               drawingContext.DrawGeometry(null, pen, item.Border);
               // Link Line
               drawingContext.DrawLine(
                   pen,
                   new Point(handlePos.Top.X, handlePos.Top.Y),
                   new Point(handlePos.Rotation.X, handlePos.Rotation.Y));

               // Handle
               SolidColorBrush brush1 = new SolidColorBrush(Color.FromArgb(255, 226, 115, 100));
               Pen pen1 = new Pen(new SolidColorBrush(Colors.White), 1.5);
               float handleRadius1 = 8;
               // Left
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.Left.X, handlePos.Left.Y),
                   handleRadius1,
                   handleRadius1);
               // Top
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.Top.X, handlePos.Top.Y),
                   handleRadius1,
                   handleRadius1);
               // Right
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.Right.X, handlePos.Right.Y),
                   handleRadius1,
                   handleRadius1);
               // Bottom
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.Bottom.X, handlePos.Bottom.Y),
                   handleRadius1,
                   handleRadius1);
               // LeftTop
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.LeftTop.X, handlePos.LeftTop.Y),
                   handleRadius1,
                   handleRadius1);
               // RightTop
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.RightTop.X, handlePos.RightTop.Y),
                   handleRadius1,
                   handleRadius1);
               // LeftBottom
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.LeftBottom.X, handlePos.LeftBottom.Y),
                   handleRadius1,
                   handleRadius1);
               // RightBottom
               drawingContext.DrawEllipse(
                   brush1,
                   pen1,
                   new Point(handlePos.RightBottom.X, handlePos.RightBottom.Y),
                   handleRadius1,
                   handleRadius1);

               // Rotation Handle
               SolidColorBrush brush2 = new SolidColorBrush(Colors.Green);
               Pen pen2 = new Pen(new SolidColorBrush(Colors.White), 1.5);
               float handleRadius3 = 8;
               drawingContext.DrawEllipse(
                   brush2,
                   pen2,
                   new Point(handlePos.Rotation.X, handlePos.Rotation.Y),
                   handleRadius3,
                   handleRadius3);

               // The menu is drawn in the item's own frame. A negative width or height mirrors it
               // around the centre, and the item's angle rotates it. HitTest builds the matching
               // transform so clicks land on the drawn menu items.
               float scaleX = 1;
               float scaleY = 1;
               if (item.Rect.Width < 0)
                  scaleX = -1;
               if (item.Rect.Height < 0)
                  scaleY = -1;

               drawingContext.PushTransform(new RotateTransform(item.Angle.Value, handlePos.Center.X, handlePos.Center.Y));
               drawingContext.PushTransform(new ScaleTransform(scaleX, scaleY, handlePos.Center.X, handlePos.Center.Y));
               DrawMenu(drawingContext, handlePos.Menu, item);
               // The two pops undo the scale push and then the rotation push, in reverse order.
               drawingContext.Pop();
               drawingContext.Pop();
            }
         }

         // CloneForms 弊覆扁
         if (CloneFormViewModels != null)
         {
            // All previews share one opacity push, and they are drawn after the handles, so they
            // appear above them.
            drawingContext.PushOpacity(0.5);
            foreach (FormViewModel vm in CloneFormViewModels)
            {
               Debug.AssertThrow(Scale != null, eErrorCode.stack_pointer);
               FormsPainter.Draw(drawingContext, vm, Scale);
            }
            drawingContext.Pop();
         }
      }

      /// <summary>
      /// Hit-tests the press point in device pixels. A press that hits nothing still keeps
      /// ButtonDownPos, so the release can clear the selection.
      /// </summary>
      protected override void OnMouseDown(MouseButtonEventArgs e)
      {
         base.OnMouseDown(e);

         Point pt = e.GetPosition(this);
         ButtonDownPos = PointF.Create((float)pt.X, (float)pt.Y);
         bool hitTestResult = HitTest(ButtonDownPos);
         if (hitTestResult)
         {
            // Menu Click
            if (HitTestMode == eHitTestMode.MenuItem)
            {
               // A menu click is handled entirely on press. HitTestMenuIndex stays set for
               // handlers to read. Clearing ButtonDownPos makes the matching release do nothing.
               RoutedEventArgs args = new RoutedEventArgs(FormsEditor.MenuClickedEvent, this);
               RaiseEvent(args);

               HitTestMode = eHitTestMode.None;
               HitTestViewModel = null;
               IsButtonDowned = false;
               IsDragStarted = false;
               ButtonDownPos = null;

               e.Handled = true;
            }
            // Resize, Rotation, Inner
            else
            {
               // Capturing the mouse keeps move and release events coming when the pointer leaves
               // the adorner.
               Mouse.Capture(this);

               IsButtonDowned = true;
               e.Handled = true;

               // The snapshots and clones cover the selection as it is at press time. A press on
               // the body of an unselected form is handled again in OnMouseMove.
               CreateOriginTransforms();
               CreateCloneFormViewModels();

               // Render-space centre converted to device pixels. It is only used when HitTestMode
               // is Rotation.
               RotationCenter = RenderToDevice(HitTestViewModel.Rect.Center);
               InvalidateVisual();
            }
         }
      }
      /// <summary>
      /// Acts only while a press that hit something is held with the left button. Each step
      /// recomputes the clones from OriginTransforms and the total offset from ButtonDownPos.
      /// </summary>
      protected override void OnMouseMove(MouseEventArgs e)
      {
         base.OnMouseMove(e);

         if (FormSelector == null)
            return;

         if (IsButtonDowned == false || e.LeftButton != MouseButtonState.Pressed)
            return;

         // Drag 矫累咯何 八刮
         Point pt = e.GetPosition(this);
         PointF movePos = PointF.Create((float)pt.X, (float)pt.Y);
         SizeF dragSize = SizeF.Create(movePos.X - ButtonDownPos.X, movePos.Y - ButtonDownPos.Y);
         // Small moves are ignored until a drag starts. For example, if both system thresholds are
         // 4, a move of (3, 2) returns here while (5, 0) starts the drag. After that the check no
         // longer applies.
         if (IsDragStarted == false &&
             MathUtil.Abs(dragSize.CX) < SystemParameters.MinimumHorizontalDragDistance &&
             MathUtil.Abs(dragSize.CY) < SystemParameters.MinimumVerticalDragDistance)
         {
            return;
         }

         IsDragStarted = true;
         RectF dcView = ViewRect;

         // Resize
         if (HitTestMode == eHitTestMode.LeftTop ||
             HitTestMode == eHitTestMode.RightTop ||
             HitTestMode == eHitTestMode.LeftBottom ||
             HitTestMode == eHitTestMode.RightBottom ||
             HitTestMode == eHitTestMode.Left ||
             HitTestMode == eHitTestMode.Top ||
             HitTestMode == eHitTestMode.Right ||
             HitTestMode == eHitTestMode.Bottom)
         {
            // Total pointer movement since the press, as a vector in device pixels.
            PointF down = ButtonDownPos.Clone();
            PointF now = movePos.Clone();
            Vector2D move = Vector2D.Create(down, now);

            int index = 0;
            foreach (FormSelectItem selectItem in FormSelector.Collection)
            {
               HandlePos handlePos = selectItem.HandlePos;

               // Mouse Vector, Projection Axis Vector 积己
               Vector2D mouseVector = null;
               Vector2D projectionAxis = null;
               TransformUtil.eScaleOriginStyle scaleOriginStyle = TransformUtil.eScaleOriginStyle.LeftTop;
               // mouseVector points along the horizontal edge towards the dragged side and
               // projectionAxis along the vertical edge towards it. Projecting the movement onto
               // them gives width and height changes in the form's rotated frame. Left and Top
               // share the LeftTop setup, and Right and Bottom share the RightBottom setup.
               switch (HitTestMode)
               {
               case eHitTestMode.RightTop:
                  mouseVector = Vector2D.Create(handlePos.LeftTop, handlePos.RightTop);
                  projectionAxis = Vector2D.Create(handlePos.RightBottom, handlePos.RightTop);
                  scaleOriginStyle = TransformUtil.eScaleOriginStyle.LeftBottom;
                  break;
               case eHitTestMode.LeftBottom:
                  mouseVector = Vector2D.Create(handlePos.RightBottom, handlePos.LeftBottom);
                  projectionAxis = Vector2D.Create(handlePos.LeftTop, handlePos.LeftBottom);
                  scaleOriginStyle = TransformUtil.eScaleOriginStyle.RightTop;
                  break;
               case eHitTestMode.Right:
               case eHitTestMode.Bottom:
               case eHitTestMode.RightBottom:
                  mouseVector = Vector2D.Create(handlePos.LeftBottom, handlePos.RightBottom);
                  projectionAxis = Vector2D.Create(handlePos.RightTop, handlePos.RightBottom);
                  scaleOriginStyle = TransformUtil.eScaleOriginStyle.LeftTop;
                  break;
               case eHitTestMode.LeftTop:
               case eHitTestMode.Top:
               case eHitTestMode.Left:
                  mouseVector = Vector2D.Create(handlePos.RightTop, handlePos.LeftTop);
                  projectionAxis = Vector2D.Create(handlePos.LeftBottom, handlePos.LeftTop);
                  scaleOriginStyle = TransformUtil.eScaleOriginStyle.RightBottom;
                  break;
               }
               // 归帕 媚喊(render)
               SizeF projection = SizeF.Create(move.GetProjectionSize(mouseVector),
                                               move.GetProjectionSize(projectionAxis));
               // Mirroring单 规氢(-)
               float widthXXX = selectItem.Transformation.Rect.Width < 0 ? -1 : 1;
               // Both branches for each axis come to the projection times -1 when that axis is
               // mirrored. For example, a projection of 10 on a form of width -50 becomes -10, so
               // the width moves to -60 and its size grows.
               float heightXXX = selectItem.Transformation.Rect.Height < 0 ? -1 : 1;
               if (projection.CX < 0)
                  projection.CX = projection.CX * widthXXX;
               else
                  projection.CX = MathUtil.Abs(projection.CX) * widthXXX;
               if (projection.CY < 0)
                  projection.CY = projection.CY * heightXXX;
               else
                  projection.CY = MathUtil.Abs(projection.CY) * heightXXX;

               // Edge handles lock the other axis, so Left and Right change only the width and Top
               // and Bottom change only the height.
               if (HitTestMode == eHitTestMode.Left ||
                   HitTestMode == eHitTestMode.Right)
               {
                  projection.CY = 0;
               }
               else if (HitTestMode == eHitTestMode.Top ||
                  HitTestMode == eHitTestMode.Bottom)
               {
                  projection.CX = 0;
               }
               // Assumes OriginTransforms, the selector collection and the clones have the same
               // count and order, which holds when all three are built from one selection.
               Transformation orgTransform = OriginTransforms[index];
               Debug.AssertThrow(orgTransform.Rect != null, eErrorCode.stack_pointer);

               // 牢磐杭奴 悼救狼 喉钙
               SizeF newSize = SizeF.Create(
                  orgTransform.Rect.Width + DeviceToLogical(projection.CX, Scale.Value1),
                  orgTransform.Rect.Height + DeviceToLogical(projection.CY, Scale.Value2));
               // render力埃 frame 彤厚 扁霖栏肺 姥荤技
               Degree angle = orgTransform.Angle;
               // When the angle is in [45, 135) or [225, 315), the form's width lies closer to the
               // screen's vertical. The two scale factors are therefore swapped: at 90 degrees, CX
               // is divided by Scale.Value2.
               if ((45 <= angle.Value && angle.Value < 135) ||
                   (225 <= angle.Value && angle.Value < 315))
               {
                  newSize = SizeF.Create(
                     orgTransform.Rect.Width + DeviceToLogical(projection.CX, Scale.Value2),
                     orgTransform.Rect.Height + DeviceToLogical(projection.CY, Scale.Value1));
               }

               // Calc New Rect
               RectF rect = TransformUtil.Resize(
                  RectF.Create(
                  orgTransform.Rect.X, orgTransform.Rect.Y,
                  orgTransform.Rect.Width, orgTransform.Rect.Height),
                  angle,
                  newSize,
                  scaleOriginStyle);

               // Apply
               Debug.AssertThrow(CloneFormViewModels[index].Transformation != null, eErrorCode.stack_pointer);
               // The rectangle is rounded to whole numbers. The clone's own angle is kept, so
               // resizing never rotates the form.
               CloneFormViewModels[index].Transformation =
                  Transformation.Create(
                  Talretec.Type.Rect.Create(
                     MathUtil.Round(rect.X),
                     MathUtil.Round(rect.Y),
                     MathUtil.Round(rect.Width),
                     MathUtil.Round(rect.Height)),
                  CloneFormViewModels[index].Transformation.Angle);

               ++index;
            }

            e.Handled = true;
            InvalidateVisual();
         }

         // Rotation
         else if (HitTestMode == eHitTestMode.Rotation)
         {
            // The delta angle between the press vector and the current vector is added to each
            // item's original angle. For example, a press at 0 degrees and a pointer now at 30
            // degrees turns every selected form by 30. Only the angle changes, so each form turns
            // about its own rectangle.
            Vector2D down = Vector2D.Create(RotationCenter, ButtonDownPos);
            Vector2D move = Vector2D.Create(RotationCenter, movePos);
            Degree deltaAngle = move.Angle - down.Angle;
            int index = 0;
            foreach (FormSelectItem selectItem in FormSelector.Collection)
            {
               Transformation orgTransform = OriginTransforms[index].Clone();
               orgTransform.Angle = orgTransform.Angle + deltaAngle;
               CloneFormViewModels[index].Transformation = orgTransform;

               ++index;
            }

            e.Handled = true;
            InvalidateVisual();
         }

         // Move
         else if (HitTestMode == eHitTestMode.Inner)
         {
            // Dragging the body of an unselected form selects it first, then rebuilds the
            // snapshots and clones, because those taken at press time reflected the earlier
            // selection.
            if (FormSelector.Contains(HitTestViewModel) == false)
            {
               FormSelector.Select(HitTestViewModel);
               CreateOriginTransforms();
               CreateCloneFormViewModels();
            }

            int index = 0;
            foreach (FormViewModel viewModel in CloneFormViewModels)
            {
               Transformation transformation = OriginTransforms[index].Clone();
               // Each clone is offset from its original by the whole drag, converted to logical
               // units and rounded, not by the last step only.
               transformation.Rect.X = transformation.Rect.X + MathUtil.Round(DeviceToLogical(dragSize.CX, Scale.Value1));
               transformation.Rect.Y = transformation.Rect.Y + MathUtil.Round(DeviceToLogical(dragSize.CY, Scale.Value2));
               viewModel.Transformation = transformation;
               ++index;
            }

            e.Handled = true;
            InvalidateVisual();
         }
      }
      /// <summary>
      /// Picks one of three outcomes. A click on empty space clears the selection, a click on a
      /// form body selects that form, and a drag commits the previews. A click on a handle without
      /// a drag only resets the state.
      /// </summary>
      protected override void OnMouseUp(MouseButtonEventArgs e)
      {
         base.OnMouseUp(e);
         if (ButtonDownPos == null)
            return;

         // UnSelect
         if (HitTestMode == eHitTestMode.None && IsDragStarted == false && FormSelector != null)
         {
            FormSelector.UnselectAll();
         }
         // Select
         else if (HitTestMode == eHitTestMode.Inner && IsDragStarted == false)
         {
            FormSelector.Select(HitTestViewModel);
            e.Handled = true;
         }
         // Resize, Rotation, Move
         else if (HitTestMode != eHitTestMode.None && IsDragStarted)
         {
            // NewTransforms are copied from the clones before the clones are disposed below.
            // TransformChanged handlers read them from NewTransforms.
            CreateNewTransforms();

            RoutedEventArgs args = new RoutedEventArgs(FormsEditor.TransformChangedEvent, this);
            RaiseEvent(args);

            e.Handled = true;
         }

         // Rollback
         if (Mouse.Captured == this)
            Mouse.Capture(null);

         // The reset always runs, so every press starts from a clean state and the previews
         // disappear after release.
         HitTestMode = eHitTestMode.None;
         HitTestViewModel = null;
         IsButtonDowned = false;
         IsDragStarted = false;
         ButtonDownPos = null;
         RemoveOriginTransforms();
         RemoveCloneFormViewModels();
         InvalidateVisual();
      }

      #endregion

      #region Bubbling Event Handler

      /// <summary>
      /// Scale
      /// </summary>
      private static void Scale_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         // Redraws so handles and previews follow the new scale.
         FormsEditor editor = d as FormsEditor;
         editor.InvalidateVisual();
      }

      private void FormsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         Debug.AssertThrow(e != null, eErrorCode.stack_pointer);
         // Only changes to the collection redraw the adorner; other properties are ignored.
         if (e.PropertyName == "Collection")
            InvalidateVisual();
      }

      private void FormSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         Debug.AssertThrow(e != null, eErrorCode.stack_pointer);
         if (e.PropertyName == "Collection")
            InvalidateVisual();
      }

      /// <summary>
      /// When the view reports that its add animation has finished, the last form in the collection
      /// is selected and the adorner redrawn. Nothing happens while there is no selector.
      /// </summary>
      private void FormsView_PropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         Debug.AssertThrow(e != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(FormsViewModel != null, eErrorCode.stack_pointer);
         if (FormSelector == null)
            return;

         if (e.PropertyName == "CollectionAddAnimationCompleted")
         {
            FormSelector.Select(FormsViewModel.Collection[FormsViewModel.Collection.Count - 1]);
            InvalidateVisual();
         }
      }

      #endregion

      #region Private Method

      /// <summary>
      /// The first match wins. Selected items are checked from last to first, and for each one the
      /// menu items come first, then the eight resize handles, the rotation handle and finally the
      /// body. After that every form, selected or not, is checked from last to first as a body hit.
      /// Handles are tested in device pixels, while body tests convert the point to logical units.
      /// </summary>
      private bool HitTest(PointF pt)
      {
         HitTestMode = eHitTestMode.None;
         Debug.AssertThrow(pt != null, eErrorCode.stack_pointer);

         if (FormSelector == null)
            return false;

         // Each handle or menu item accepts clicks inside a 16-pixel-square box around its centre.
         const float hitBound = 16;
         for (int i = FormSelector.Collection.Count; i > 0; --i)
         {
            FormSelectItem item = FormSelector.Collection[i - 1];
            HandlePos handlePos = item.HandlePos;
            float scaleX = 1;
            float scaleY = 1;
            if (item.Rect.Width < 0)
               scaleX = -1;
            if (item.Rect.Height < 0)
               scaleY = -1;

            // Menu item rectangles are computed unrotated, so their centres are passed through the
            // same mirroring and rotation that OnRender pushes before testing.
            Transform2D t = Transform2D.Create();
            t.Scale(scaleX, scaleY, handlePos.Center.X, handlePos.Center.Y);
            t.Rotate(item.Angle, handlePos.Center.X, handlePos.Center.Y);

            for (int j = 0; j < item.MenuItemCount; ++j)
            {
               Rect menuItemRect = CalcMenuItemRect(handlePos.Menu, j, itemSize, widthItemSurplus, heightItemSurplus, radius);
               PointF itemCenter = t.GetTransformPoint(PointF.Create(
                  (float)(menuItemRect.X + menuItemRect.Width / 2),
                  (float)(menuItemRect.Y + menuItemRect.Height / 2)));
               RectF itemRect = RectF.CreateFromCenter(itemCenter, hitBound, hitBound);
               if (itemRect.Contains(pt.X, pt.Y))
               {
                  HitTestMode = eHitTestMode.MenuItem;
                  HitTestMenuIndex = j;
                  HitTestViewModel = item.FormViewModel;
                  return true;
               }
            }

            if (RectF.CreateFromCenter(handlePos.LeftTop, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.LeftTop;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.Top, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.Top;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.RightTop, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.RightTop;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.Right, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.Right;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.RightBottom, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.RightBottom;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.Bottom, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.Bottom;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.LeftBottom, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.LeftBottom;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.Left, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.Left;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
            if (RectF.CreateFromCenter(handlePos.Rotation, hitBound, hitBound).Contains(pt.X, pt.Y))
            {
               HitTestMode = eHitTestMode.Rotation;
               HitTestViewModel = item.FormViewModel;
               return true;
            }

            if (item.FormViewModel.Contains(
                DeviceToLogical(pt.X, Scale.Value1),
                DeviceToLogical(pt.Y, Scale.Value2)) == true)
            {
               HitTestMode = eHitTestMode.Inner;
               HitTestViewModel = item.FormViewModel;
               return true;
            }
         }

         // A press on any form body, even an unselected one, counts as Inner, which allows a click
         // to select or a drag to move.
         if (FormsViewModel != null)
         {
            for (int i = FormsViewModel.Collection.Count; i > 0; --i)
            {
               FormViewModel viewModel = FormsViewModel.Collection[i - 1];
               if (viewModel.Contains(
                   DeviceToLogical(pt.X, Scale.Value1),
                   DeviceToLogical(pt.Y, Scale.Value2)) == true)
               {
                  HitTestMode = eHitTestMode.Inner;
                  HitTestViewModel = viewModel;
                  return true;
               }
            }
         }

         // Clears the target, so a miss leaves no stale form from an earlier press.
         HitTestMode = eHitTestMode.None;
         HitTestViewModel = null;

         return false;
      }

      /// <summary>
      /// Disposes any earlier snapshot list, then clones each selected item's transformation in
      /// collection order.
      /// </summary>
      private void CreateOriginTransforms()
      {
         Debug.AssertThrow(FormSelector.Collection != null, eErrorCode.stack_pointer);

         RemoveOriginTransforms();
         OriginTransforms = List<Transformation>.Create();
         foreach (FormSelectItem item in FormSelector.Collection)
         {
            Debug.AssertThrow(item.Transformation != null, eErrorCode.stack_pointer);
            // Clone
            OriginTransforms.Add(item.Transformation.Clone());
         }
      }

      /// <summary>
      /// Disposes the list and then nulls it, so calling this twice is harmless.
      /// </summary>
      private void RemoveOriginTransforms()
      {
         if (OriginTransforms != null)
         {
            OriginTransforms.Dispose();
         }
         OriginTransforms = null;
      }

      /// <summary>
      /// Built from the clones rather than the selection, so each entry holds the edited transform
      /// in collection order.
      /// </summary>
      private void CreateNewTransforms()
      {
         Debug.AssertThrow(FormSelector.Collection != null, eErrorCode.stack_pointer);

         RemoveNewTransforms();
         NewTransforms = List<Transformation>.Create();
         foreach (FormViewModel vm in CloneFormViewModels)
         {
            Debug.AssertThrow(vm.Transformation != null, eErrorCode.stack_pointer);
            NewTransforms.Add(vm.Transformation.Clone());
         }
      }
      /// <summary>
      /// Disposes and nulls the last committed list before a new one is made.
      /// </summary>
      private void RemoveNewTransforms()
      {
         if (NewTransforms != null)
         {
            NewTransforms.Dispose();
         }
         NewTransforms = null;
      }

      /// <summary>
      /// One clone per selected item, flagged IsInternalTransform, in the same order as
      /// OriginTransforms.
      /// </summary>
      private void CreateCloneFormViewModels()
      {
         Debug.AssertThrow(FormSelector.Collection != null, eErrorCode.stack_pointer);

         RemoveCloneFormViewModels();
         CloneFormViewModels = List<FormViewModel>.Create();
         foreach (FormSelectItem item in FormSelector.Collection)
         {
            Debug.AssertThrow(item.FormViewModel != null, eErrorCode.stack_pointer);

            // Clone
            FormViewModel viewModel = item.FormViewModel.Clone();
            viewModel.IsInternalTransform = true;
            CloneFormViewModels.Add(viewModel);
         }
      }
      /// <summary>
      /// Disposes the previews and nulls the list, which stops OnRender from drawing them.
      /// </summary>
      private void RemoveCloneFormViewModels()
      {
         if (CloneFormViewModels != null)
         {
            CloneFormViewModels.Dispose();
         }
         CloneFormViewModels = null;
      }

      /// <summary>
      /// Divides by the scale to get render units, then converts them to a logical integer. For
      /// example, 30 pixels at a scale of 1.5 gives 20 render units before conversion. A zero scale
      /// fails the assertion.
      /// </summary>
      private int DeviceToLogical(float val, float scale)
      {
         Debug.AssertThrow(FormsViewModel != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(FormsViewModel.FormUnitConverter != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(scale != 0, eErrorCode.zero_division);

         return FormsViewModel.FormUnitConverter.RenderToLogical(val / scale);
      }
      /// <summary>
      /// Multiplies each coordinate by its axis scale; this is the first step of DeviceToLogical
      /// undone.
      /// </summary>
      private PointF RenderToDevice(PointF renderPoint)
      {
         Debug.AssertThrow(renderPoint != null, eErrorCode.stack_pointer);
         return PointF.Create(renderPoint.X * Scale.Value1, renderPoint.Y * Scale.Value2);
      }
      /// <summary>
      /// Scales position and size per axis, so a negative width or height keeps its sign.
      /// </summary>
      private RectF RenderToDevice(RectF renderRect)
      {
         Debug.AssertThrow(renderRect != null, eErrorCode.stack_pointer);
         return RectF.Create(renderRect.X * Scale.Value1,
                             renderRect.Y * Scale.Value2,
                             renderRect.Width * Scale.Value1,
                             renderRect.Height * Scale.Value2);
      }

      /// <summary>
      /// Draws nothing for zero items. Otherwise it draws a rounded background sized for at least
      /// minMenuItemCount items, then lets the item draw each entry in its computed slot.
      /// </summary>
      private void DrawMenu(DrawingContext drawingContext, PointF menuLeftTop, FormSelectItem item)
      {
         Debug.AssertThrow(menuLeftTop != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(item != null, eErrorCode.stack_pointer);
         if (item.MenuItemCount == 0)
            return;

         SolidColorBrush backColor = new SolidColorBrush(Colors.Black) { Opacity = 0.7 };
         SolidColorBrush borderColor = new SolidColorBrush(Colors.White) { Opacity = 0.3 };
         Pen pen = new Pen(borderColor, 1);
         int drawMenuItemCount = MathUtil.Max(minMenuItemCount, item.MenuItemCount);
         Rect rect = CalcMenuRect(menuLeftTop,
                                  drawMenuItemCount,
                                  itemSize,
                                  widthItemSurplus,
                                  heightItemSurplus,
                                  radius);
         drawingContext.DrawRoundedRectangle(backColor, pen, rect, radius, radius);
         for (int i = 0; i < item.MenuItemCount; i++)
         {
            Rect itemRect = CalcMenuItemRect(menuLeftTop,
                                              i,
                                              itemSize,
                                              widthItemSurplus,
                                              heightItemSurplus,
                                              radius);
            item.DrawMenuItem(drawingContext, itemRect, i);
         }
      }
      /// <summary>
      /// Width is the item size plus padding on both sides, and height is the items plus the gaps
      /// between them plus top and bottom padding. With the defaults and 2 items this gives a width
      /// of 8 + 8 = 16 and a height of 16 + 10 + 14 = 40.
      /// </summary>
      private Rect CalcMenuRect(PointF menuLeftTop, int itemCount, float itemSize, float widthItemSurplus, float heightItemSurplus, float topBottomSurplus)
      {
         Debug.AssertThrow(menuLeftTop != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(0 < itemCount, eErrorCode.stack_pointer);
         return new Rect(menuLeftTop.X,
                         menuLeftTop.Y,
                         itemSize + widthItemSurplus * 2,
                         (itemSize * itemCount) + (heightItemSurplus * (itemCount - 1)) + (topBottomSurplus * 2));
      }
      /// <summary>
      /// The x position is the left edge plus widthItemSurplus. The y position is the top plus
      /// padding plus index times (item size + gap). With the defaults, index 0 sits at top + 7 and
      /// index 1 at top + 7 + 8 + 10 = top + 25.
      /// </summary>
      private Rect CalcMenuItemRect(PointF menuLeftTop, int index, float itemSize, float vertItemSurplus, float heightItemSurplus, float topBottomSurplus)
      {
         Debug.AssertThrow(menuLeftTop != null, eErrorCode.stack_pointer);
         Debug.AssertThrow(0 <= index, eErrorCode.stack_pointer);
         float divideSize = 0;
         if (0 < index)
            divideSize = heightItemSurplus * index;
         return new Rect(menuLeftTop.X + widthItemSurplus,
                         menuLeftTop.Y + topBottomSurplus + itemSize * index + divideSize,
                         itemSize,
                         itemSize);
      }

      #endregion
   }
}
