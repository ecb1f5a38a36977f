/*
 * Overlays a framework element with a crop rectangle that the user can move and resize while the
 * element is shown rotated. The crop is stored as four edge offsets, each a fraction of the
 * element's ActualWidth or ActualHeight. Every read of Rect clamps those offsets and fits them for
 * the angle. Setting Angle starts an animation of a RotateTransform on the adorned element's
 * LayoutTransform; drawing follows the animated FrameAngle, while hit testing and resizing use the
 * target Angle. A mouse press hit-tests the handles and body, drags reassign Rect (raising
 * RectChanged), and release, Esc or Enter reset the drag state; Esc and Enter also raise Cancel
 * and Ok.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using Talretec.Util;
using Talretec.Type;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Rect = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Talretec.View
{
    /// <summary>
    /// Adorner over the element passed to Create; the constructor is private, so instances come
    /// only from Create. Its own size is not set here; drawing and hit testing use coordinates from
    /// the adorned element's ActualWidth and ActualHeight.
    /// </summary>
    public class RotateCropEditor : Adorner
    {
        /// <summary>
        /// 회전 각도 프로퍼티
        /// </summary>
        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register(
                "Angle",
                typeof(Degree),
                typeof(RotateCropEditor),
                new FrameworkPropertyMetadata() 
                { 
                    AffectsMeasure = true, 
                    PropertyChangedCallback = Angle_PropertyChanged, 
                });

        /// <summary>
        /// 회전 각도
        /// </summary>
        public Degree Angle
        {
            // The registration gives Angle AffectsMeasure and Angle_PropertyChanged, so a change
            // of value rotates the adorned element by animation rather than rotating this adorner.
            get { return (Degree)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        /// <summary>
        /// 현재 렌더링되고 있는 Frame의 회전각
        /// 단 한 번의 conversion은 0.2초 소요
        /// </summary>
        private Degree FrameAngle
        {
            // Reads the rotation currently applied to the adorned element, which during an Angle
            // animation is the in-flight value, not the target.
            get
            {
                FrameworkElement adorned = AdornedElement as FrameworkElement;
                
                // LayoutTransform이 RotateTransform일 수도 있고 아닐 수도 있음;;
                if (!(adorned.LayoutTransform is RotateTransform))
                {
                    // Any LayoutTransform that is not a RotateTransform, including none, is
                    // replaced by a fresh RotateTransform at 0 degrees, so this getter can change
                    // the adorned element. The animation started in Angle_PropertyChanged targets
                    // this RotateTransform.
                    adorned.LayoutTransform = new RotateTransform();
                }

                return Degree.Create((float)(adorned.LayoutTransform as RotateTransform).Angle);
            }
        }

        /// <summary>
        /// 자르는 데 표시되는 사각형
        /// </summary>
        private OffsetRect rect = OffsetRect.Create(0f, 0f, 0f, 0f);
        /// <summary>
        /// The getter does not return the stored field as is: it returns CalcCropRect(Angle), the
        /// clamped and fitted version. The setter stores the raw value, so a value read back can
        /// differ from the value just set.
        /// </summary>
        public OffsetRect Rect
        {
            get
            {
                return CalcCropRect(Angle);
            }
            set
            {
                // All four offsets must be present because CalcCropRect reads .Value from each of
                // them.
                Debug.AssertThrow(value != null);
                Debug.AssertThrow(value.Left != null);
                Debug.AssertThrow(value.Top != null);
                Debug.AssertThrow(value.Right != null);
                Debug.AssertThrow(value.Bottom != null);                
                
                rect = value;

                // RectChanged is raised on every assignment, even when the value is unchanged.
                // During a drag that means once per processed mouse move.
                RoutedEventArgs args = new RoutedEventArgs(RectChangedEvent, this);
                RaiseEvent(args);
            }
        }

        /// <summary>
        /// 멈춰있는 뷰의 사각형
        /// </summary>
        private RectF ViewRect
        {
            get
            {
                // Rectangle at the origin with the adorned element's ActualWidth and ActualHeight.
                // All offset-to-pixel conversions in this class are made against it, so before
                // layout both sizes are 0.
                FrameworkElement element = AdornedElement as FrameworkElement;
                return RectF.Create(0, 0, (float)element.ActualWidth, (float)element.ActualHeight);
            }
        }

        /// <summary>
        /// 자르는 데 표시되는 사각형
        /// </summary>
        private RectF CropRect
        {
            get
            {
                // Crop in pixels for the target Angle; mouse handling and HitTest work from this
                // one.
                return MathUtil.GetRect(Rect, ViewRect);
            }
        }

        /// <summary>
        /// 렌더링 대상이 되는 사각형
        /// </summary>
        private RectF RenderCropRect
        {
            get
            {
                // Same conversion as CropRect, but fitted for FrameAngle, so the drawn crop
                // follows the element while the rotation animation runs.
                return MathUtil.GetRect(CalcCropRect(FrameAngle), ViewRect);
            }
        }

        /// <summary>
        /// 렌더링 대상이 되는 기하형
        /// </summary>
        private System.Windows.Media.Geometry RenderCropGeometry
        {
            get
            {
                // 원래의 사각형
                RectF oriRenderCropRect = RenderCropRect;

                // 변형을 취하지 않은 상태로 렌더링 할 사각형을 그림
                Transform2D t = Transform2D.Create();
                // The four corners are rotated by -FrameAngle around the crop center, giving the
                // quadrilateral that is drawn on screen.
                t.Rotate(-FrameAngle, oriRenderCropRect.Center.X, oriRenderCropRect.Center.Y);

                PointF pt1 = t.GetTransformPoint(oriRenderCropRect.LeftTop);
                PointF pt2 = t.GetTransformPoint(oriRenderCropRect.RightTop);
                PointF pt3 = t.GetTransformPoint(oriRenderCropRect.LeftBottom);
                PointF pt4 = t.GetTransformPoint(oriRenderCropRect.RightBottom);

                // 점 생성
                LineSegment lineSegment2 = new LineSegment();
                // Corners are visited LeftTop, RightTop, RightBottom, LeftBottom (pt1, pt2, pt4,
                // pt3), which walks the edges in order so the outline never crosses itself.
                lineSegment2.Point = new Point(pt2.X, pt2.Y);

                LineSegment lineSegment3 = new LineSegment();
                lineSegment3.Point = new Point(pt4.X, pt4.Y);

                LineSegment lineSegment4 = new LineSegment();
                lineSegment4.Point = new Point(pt3.X, pt3.Y);

                // 선분 생성
                PathSegmentCollection pathSegmentCollection = new PathSegmentCollection();
                pathSegmentCollection.Add(lineSegment2);
                pathSegmentCollection.Add(lineSegment3);
                pathSegmentCollection.Add(lineSegment4);

                // 도형 공간 생성
                PathFigure figure1 = new PathFigure();
                figure1.StartPoint = new Point(pt1.X, pt1.Y);
                figure1.Segments = pathSegmentCollection;
                // IsClosed adds the closing edge from LeftBottom back to the start point, LeftTop.
                figure1.IsClosed = true;

                // 도형 레이아웃 생성
                PathFigureCollection figureCollection1 = new PathFigureCollection();
                figureCollection1.Add(figure1);

                // 기하 정의
                return new PathGeometry(figureCollection1);
            }
        }
        #region Event
        /// <summary>
        /// 취소 이벤트
        /// </summary>
        public static readonly RoutedEvent CancelEvent =
            EventManager.RegisterRoutedEvent(
                "Cancel",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(RotateCropEditor));

        /// <summary>
        /// 취소 이벤트
        /// </summary>
        public event RoutedEventHandler Cancel
        {
            add { AddHandler(RotateCropEditor.CancelEvent, value); }
            remove { RemoveHandler(RotateCropEditor.CancelEvent, value); }
        }

        /// <summary>
        /// 확인 이벤트
        /// </summary>
        public static readonly RoutedEvent OkEvent = 
            EventManager.RegisterRoutedEvent(
                "Ok",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(RotateCropEditor));

        /// <summary>
        /// 확인 이벤트
        /// </summary>
        public event RoutedEventHandler Ok
        {
            add { AddHandler(RotateCropEditor.OkEvent, value); }
            remove { RemoveHandler(RotateCropEditor.OkEvent, value); }
        }

        /// <summary>
        /// 결과 바뀜
        /// </summary>
        public static readonly RoutedEvent RectChangedEvent = 
            EventManager.RegisterRoutedEvent(
                "RectChanged", 
                RoutingStrategy.Bubble, 
                typeof(RoutedEventHandler), 
                typeof(RotateCropEditor));

        /// <summary>
        /// 결과 바뀜
        /// </summary>
        public event RoutedEventHandler RectChanged
        {
            add { AddHandler(RectChangedEvent, value); }
            remove { RemoveHandler(RectChangedEvent, value); }
        }
        #endregion
        #region Mouse & Keyboard Event Handling
        /// <summary>
        /// 클릭 시의 잘라낼 사각형의 구성
        /// (각도는 제외)
        /// </summary>
        private RectF ButtonDownCropRect
        {
            // Crop rectangle captured at the last mouse press. Each drag step is computed from
            // this snapshot plus the total mouse offset, not from the previous step, so rounding
            // does not build up.
            get;
            set;
        }

        /// <summary>
        /// 클릭 시의 MouseDown 마우스 위치
        /// </summary>
        private PointF ButtonDownPos
        {
            // Press point in adorner coordinates. It is null when no press is in progress, which
            // OnMouseUp checks.
            get;
            set;
        }

        /// <summary>
        /// 마우스가 눌리는 중인가?
        /// </summary>
        private bool IsButtonDowned
        {
            // True only after a press that HitTest accepted. While true, the guide lines are drawn
            // brighter.
            get;
            set;
        }

        /// <summary>
        /// 마우스가 드래그를 시작했는가?
        /// </summary>
        private bool IsDragStarted
        {
            // Latches once the drag threshold is passed, so later small moves are processed until
            // the release.
            get;
            set;
        }

        /// <summary>
        /// 마우스 처리 모드
        /// </summary>
        private eHitTestMode HitTestMode
        {
            // Part hit by the last press, set as a side effect of HitTest and reset to None on
            // release, Esc or Enter.
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 중복 생성 방지용 변수
        /// </summary>
        private bool renderLock;
        /// <summary>
        /// While true, OnRender draws nothing. The setter invalidates the visual so the overlay
        /// disappears or returns at once.
        /// </summary>
        public bool RenderLock
        {
            get
            {
                return renderLock;
            }
            set
            {
                renderLock = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="view"></param>
        private RotateCropEditor(FrameworkElement view, System.Windows.Media.Color handleColor)
            : base(view)
        {
            // The check runs after base(view) has already received the element.
            Debug.AssertThrow(view != null);

            IsButtonDowned = false;
            IsDragStarted = false;            

            // Null marks that no press is active, so a stray mouse-up does nothing.
            ButtonDownPos = null;

            // The property default for Angle is null, so this assignment changes the value and
            // runs Angle_PropertyChanged. That animates the adorned element from its current
            // rotation to 0 degrees.
            Angle = Degree.Create(0);
            HandleColor = handleColor;
        }

        /// <summary>
        /// 대상이 되는 뷰와 핸들 색을 이용해 생성
        /// </summary>
        /// <param name="view"></param>
        /// <param name="handleColor"></param>
        /// <returns></returns>
        public static RotateCropEditor Create(FrameworkElement view, System.Windows.Media.Color handleColor)
        {
            // The only way to create an editor; arguments go straight to the private constructor.
            return new RotateCropEditor(view, handleColor);
        }

        /// 좌표는 회전까지 포함된 상태로 나옴;
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            // 렌더링 하지 못하게 제한 (컴포넌트가 중복되는 것을 방지해야 함)
            if (RenderLock)
            {
                // Nothing is drawn, including the transparent fill. With nothing drawn, this
                // adorner receives no mouse hits.
                return;
            }

            // Crop fitted for the on-screen angle; the normalized copy feeds the axis-aligned
            // rectangle used for the grid and the handles.
            RectF rect = RenderCropRect;
            rect.Normalize();
            
            // 잘릴 사각형의 범위를 먼저 찾음
            Rect r = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

            // 뷰의 사각형
            RectF viewRect = ViewRect;
            // Full unrotated view area, used as the outer shape of the shading.
            Rect viewRectangle = new Rect(viewRect.X, viewRect.Y, viewRect.Width, viewRect.Height);

            // 기하 개체에서 전체 뷰 영역을 가져옴
            RectangleGeometry mainGeometry = new RectangleGeometry(viewRectangle);


            // 잘린 영역을 무시하고 잘리지 않은 부분만 반투명하게 음영;
            System.Windows.Media.Geometry excludeGeometry = RenderCropGeometry;            
            // A GeometryGroup fills with FillRule.EvenOdd by default. Where the crop quadrilateral
            // overlaps the view rectangle, the area is covered twice and stays unfilled, so only
            // the area outside the crop is shaded.
            GeometryGroup combinedGeometry = new GeometryGroup();
            combinedGeometry.Children.Add(mainGeometry);
            combinedGeometry.Children.Add(excludeGeometry);

            // 70% black dims the part that will be cut away.
            SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Colors.Black);
            brush.Opacity = 0.7;
            drawingContext.DrawGeometry(brush, null, combinedGeometry);

            // The brush is fully transparent, so nothing visible is drawn. It still counts as
            // rendered content for WPF hit testing, so presses inside the crop body reach this
            // adorner and can start a move.
            SolidColorBrush intersectBrush = new SolidColorBrush(System.Windows.Media.Colors.Black);
            intersectBrush.Opacity = 0.00;
            drawingContext.DrawGeometry(intersectBrush, null, excludeGeometry);
            
            // 좌표는 그대로 유지한채 위치를 변형시킴
            drawingContext.PushTransform(new RotateTransform(-FrameAngle.Value, rect.Center.X, rect.Center.Y));

            // 구성 선 그림
            DrawComposition(drawingContext, r);

            // 핸들 스타일
            SolidColorBrush handleBrush = new SolidColorBrush(HandleColor);
            // From the pushed transform onward, everything is drawn on the axis-aligned r and then
            // rotated by -FrameAngle around the crop center. That puts the grid and handles on the
            // same quadrilateral as RenderCropGeometry.
            Pen handlePen = new Pen(
                new SolidColorBrush(System.Windows.Media.Colors.White), 1.5f);
            // Handles are drawn with an 8 px radius, while HitTest accepts only a 10 by 10 box
            // (plus or minus 5 px) around each handle center.
            float handleRadius = 8f;

            // 핸들(위치 변경) 그리기
            drawingContext.DrawEllipse(handleBrush, handlePen, new Point(r.Left, r.Top + r.Height / 2),
                handleRadius, handleRadius);
            // Mid-side handles sit at the centers of the left, right, top and bottom edges.
            drawingContext.DrawEllipse(handleBrush, handlePen, new Point(r.Right, r.Top + r.Height / 2),
                handleRadius, handleRadius);
            drawingContext.DrawEllipse(handleBrush, handlePen, new Point(r.Left + r.Width / 2, r.Top),
                handleRadius, handleRadius);
            drawingContext.DrawEllipse(handleBrush, handlePen, new Point(r.Left + r.Width / 2, r.Bottom),
                handleRadius, handleRadius);

            // 핸들(크기 변경) 그리기
            drawingContext.DrawEllipse(handleBrush, handlePen, r.TopLeft,
                handleRadius, handleRadius);
            // Corner handles sit on the four corners of r.
            drawingContext.DrawEllipse(handleBrush, handlePen, r.TopRight,
                handleRadius, handleRadius);
            drawingContext.DrawEllipse(handleBrush, handlePen, r.BottomLeft,
                handleRadius, handleRadius);
            drawingContext.DrawEllipse(handleBrush, handlePen, r.BottomRight,
                handleRadius, handleRadius);

            // Removes the rotation pushed before DrawComposition.
            drawingContext.Pop();
        }

        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The snapshot is taken on every press, even one that hits nothing; only a hit starts
            // a drag.
            base.OnMouseDown(e);
            ButtonDownCropRect = CropRect;
			
            /// 처음 눌렀을 때의 정보를 기억함
            Point downPos = e.GetPosition(this);
            // ButtonDownPos is set before HitTest, so even a missed press leaves it non-null until
            // OnMouseUp resets it.
            ButtonDownPos = PointF.Create((float)downPos.X, (float)downPos.Y);
            // HitTest also sets HitTestMode. On a hit, the mouse is captured so moves and the
            // release arrive even outside the adorner. A missed press is left unhandled and passes
            // on to what lies below.
            if (HitTest(ButtonDownPos))
            {
                Mouse.Capture(this);
                IsButtonDowned = true;

                e.Handled = true;
                InvalidateVisual();
            }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // A press with any button can start the drag, but moves are processed only while the
            // left button is held.
            base.OnMouseMove(e);

            // 마우스가 눌리지 않았거나 드래그가 아니면 처리하지 않음
            if (!IsButtonDowned || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            PointF moveStart = ButtonDownPos;
            Point movePos = e.GetPosition(this);
            PointF moveEnd = PointF.Create((float)movePos.X, (float)movePos.Y);
            // Total offset from the press point, not the offset since the last move.
            SizeF delta = SizeF.Create(moveEnd.X - moveStart.X, moveEnd.Y - moveStart.Y);

            // 드래그가 시작하지 않은 경우 SystemParameters.MinimumHorizontalDragDistance, SystemParameters.MinimumVerticalDragDistance
            // 로 정의된 길이의 이상의 마우스 드래그가 일어났는지 확인함
            if (!IsDragStarted
                && MathUtil.Abs(delta.CX) < SystemParameters.MinimumHorizontalDragDistance
                && MathUtil.Abs(delta.CY) < SystemParameters.MinimumVerticalDragDistance)
            {
                // The move is ignored only while both axes stay under the system minimum. For
                // example, with a minimum of 4 on each axis, a delta of (2, 1) returns here, while
                // (5, 0) starts the drag.
                return;
            }

            // Every later move is processed, even one smaller than the threshold.
            IsDragStarted = true;

            // 뷰의 사각형
            RectF viewRect = ViewRect;            
            
            // 크기 수정인 경우
            if (HitTestMode == eHitTestMode.LeftTop
                || HitTestMode == eHitTestMode.RightTop
                || HitTestMode == eHitTestMode.LeftBottom
                || HitTestMode == eHitTestMode.RightBottom
                || HitTestMode == eHitTestMode.Left
                || HitTestMode == eHitTestMode.Top
                || HitTestMode == eHitTestMode.Right
                || HitTestMode == eHitTestMode.Bottom)
            {
                // 마우스 이동 벡터
                PointF ptDown = ButtonDownPos.Clone();
                PointF ptMove = moveEnd.Clone();
                // v0 is the whole mouse movement since the press.
                Vector2D v0 = Vector2D.Create(ptDown, ptMove);

                // Sizes are computed on the snapshot taken at the press, before any change made
                // during this drag.
                RectF rc = ButtonDownCropRect;

                // 회전에 대한 영향을 고려하여야 함
                
                // 방향 보조 벡터
                Vector2D v1, v2;

                // 크기 조절 스타일
                TransformUtil.eScaleOriginStyle style;


                // 어떤 부위에 따라
                switch (HitTestMode)
                {
                    // 오른쪽 위를 이용해 변경
                    case eHitTestMode.RightTop:
                        // For the right-top corner, v1 points outward to the right along the top
                        // edge and v2 points outward upward along the right edge. Resizing is
                        // anchored at the opposite corner, LeftBottom.
                        v1 = Vector2D.Create(rc.LeftTop, rc.RightTop);
                        v2 = Vector2D.Create(rc.RightBottom, rc.RightTop);
                        style = TransformUtil.eScaleOriginStyle.LeftBottom;
                        break;

                    // 왼쪽 아래를 이용해 변경
                    case eHitTestMode.LeftBottom:
                        // Mirror of RightTop: v1 points outward to the left, v2 points outward
                        // downward, and the anchor is RightTop.
                        v1 = Vector2D.Create(rc.RightBottom, rc.LeftBottom);
                        v2 = Vector2D.Create(rc.LeftTop, rc.LeftBottom);
                        style = TransformUtil.eScaleOriginStyle.RightTop;
                        break;

                    // 오른쪽 아래를 기준으로 변형
                    case eHitTestMode.Right:
                    // Right and Bottom share the RightBottom vectors. The axis they do not move is
                    // zeroed after the projections.
                    case eHitTestMode.Bottom:                        
                    case eHitTestMode.RightBottom:
                        v1 = Vector2D.Create(rc.LeftBottom, rc.RightBottom);
                        v2 = Vector2D.Create(rc.RightTop, rc.RightBottom);
                        style = TransformUtil.eScaleOriginStyle.LeftTop;
                        break;

                    // 왼쪽 위를 기준으로 변형
                    case eHitTestMode.Left: 
                    // Left, Top and LeftTop all end here, as does any other mode. The vectors
                    // point outward to the left and upward, anchored at RightBottom.
                    default:
                        v1 = Vector2D.Create(rc.RightTop, rc.LeftTop);
                        v2 = Vector2D.Create(rc.LeftBottom, rc.LeftTop);
                        style = TransformUtil.eScaleOriginStyle.RightBottom;
                        break;
                }
                
                // 회전을 고려한 벡터로 회전
                v1.Angle = v1.Angle - Angle;
                v2.Angle = v2.Angle - Angle;


                // 받아들일 사이즈
                SizeF realAvailSize = SizeF.Create(
                    v0.GetProjectionSize(v1),
                    v0.GetProjectionSize(v2));
                
                // 사이즈 실질 처리                
                float signW = (rc.Width < 0 ? -1 : 1);
                float signH = (rc.Height < 0 ? -1 : 1);

                // 크기 적용
                if (realAvailSize.CX < 0)
                {
                    // 움직인 만큼 안 보이게
                    realAvailSize.CX = realAvailSize.CX * signW;
                }
                else
                {
                    // 움직인 만큼 보이게
                    realAvailSize.CX = MathUtil.Abs(realAvailSize.CX) * signW;
                }

                if (realAvailSize.CY < 0)
                {
                    // 움직인 만큼 안 보이게
                    realAvailSize.CY = realAvailSize.CY * signH;
                }
                else
                {
                    // 움직인 만큼 보이게
                    realAvailSize.CY = MathUtil.Abs(realAvailSize.CY) * signH;
                }

                // 사이즈 재정의
                if (HitTestMode == eHitTestMode.Left || HitTestMode == eHitTestMode.Right)
                {
                    // Side handles change only one dimension: Left and Right keep the height, and
                    // Top and Bottom keep the width.
                    realAvailSize.CY = 0;
                }
                else if (HitTestMode == eHitTestMode.Top || HitTestMode == eHitTestMode.Bottom)
                {
                    realAvailSize.CX = 0;
                }

                // 회전 전의 가로:세로로 표기됨 (사용자가 회전하지 않은 상태로;; )
                RectF newRect = TransformUtil.Resize(
                    rc,
                    -Angle,
                    SizeF.Create(rc.Width + realAvailSize.CX, rc.Height + realAvailSize.CY),
                    style);

                // 최종 적용
                Rect = MathUtil.GetOffsetRect(ViewRect, newRect);

                // Resize, with -Angle and the anchor chosen above, produces the new pixel
                // rectangle. It is turned back into offsets against ViewRect and assigned to Rect,
                // which raises RectChanged. Clamping and fitting happen only when Rect is next
                // read.
                e.Handled = true;
                InvalidateVisual();
            }
            // 위치 변경인 경우
            else if (HitTestMode == eHitTestMode.Object)
            {
                // 좌우, 위아래 위치 변경량
                // 클릭 시 사각형 위치에서 마우스가 이동한 양 에 비례해서 1로 사각형 위치가 변경됨
                float leftRatio = (float)((ButtonDownCropRect.Left + delta.CX) / viewRect.Width);
                float topRatio = (float)((ButtonDownCropRect.Top + delta.CY) / viewRect.Height);
                float rightRatio = 1f - (float)((ButtonDownCropRect.Right + delta.CX) / viewRect.Width);
                float bottomRatio = 1f - (float)((ButtonDownCropRect.Bottom + delta.CY) / viewRect.Height);

                // 빈 곳까지 포함된 전체가 렌더 대상 사각형;
                // 잘린 것까지 포함하여 지정해야 함
                Rect = OffsetRect.Create(leftRatio, topRatio, rightRatio, bottomRatio);

                e.Handled = true;
                InvalidateVisual();
            }
        }

        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // No press is active, for example after Esc or Enter have already reset the state, so
            // capture and state are left as they are.
            if (ButtonDownPos == null)
            {
                return;
            }

            // Releasing any button ends the drag. Capture is released only if this adorner holds
            // it.
            if (Mouse.Captured == this)
            {
                Mouse.Capture(null);
            }
            HitTestMode = eHitTestMode.None;
            IsButtonDowned = false;
            IsDragStarted = false;
            ButtonDownPos = null;                

            // Redraws the guide lines at their resting opacity.
            InvalidateVisual();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Esc and Enter both abort any drag in progress before raising their event, so
            // handlers see a settled state.
            if (e.Key == Key.Escape || e.Key == Key.Return)
            {
                if (Mouse.Captured == this)
                {
                    Mouse.Capture(null);
                }
                HitTestMode = eHitTestMode.None;
                IsButtonDowned = false;
                IsDragStarted = false;
                ButtonDownPos = null;

                InvalidateVisual();

                // Esc raises Cancel and Enter raises Ok. Both bubble from this adorner, and
                // neither changes Rect.
                if (e.Key == Key.Escape)
                {
                    RoutedEventArgs args = new RoutedEventArgs(RotateCropEditor.CancelEvent, this);
                    RaiseEvent(args);
                }
                else if (e.Key == Key.Return)
                {
                    RoutedEventArgs args = new RoutedEventArgs(RotateCropEditor.OkEvent, this);
                    RaiseEvent(args);
                }
            }
        }

        #region Private Method
        /// <summary>
        /// 마우스 조작 유형
        /// </summary>
        private enum eHitTestMode
        {
            /// <summary>
            /// None means the last press hit nothing. Object means the press hit the crop body,
            /// which starts a move.
            /// </summary>
            None,
            Left,
            Top,
            Right,
            Bottom,
            LeftTop,
            LeftBottom,
            RightTop,
            RightBottom,
            Object
        }

        /// <summary>
        /// 렌더 색
        /// </summary>
        private System.Windows.Media.Color HandleColor { get; set; }

        /// <summary>
        /// 각도 변화시 위치 보정
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void Angle_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Casts and dereferences without a null check, and relies on the adorned element being
            // a FrameworkElement.
            RotateCropEditor me = d as RotateCropEditor;

            FrameworkElement adorned = me.AdornedElement as FrameworkElement;

            // 회전한 설정에서 현재 각도를 가져옴
            float fromAngle = me.FrameAngle.Value;

            // 대상 각도: 새로 지정하는 각도
            float toAngle = me.Angle == null ? 0 : me.Angle.Value;

            // 최소 거리가 되도록 각도를 재조정함
            MathUtil.ConstraintMinDistanceAngle(
                ref fromAngle,
                ref toAngle);

            // 부드럽게 회전하는 애니메이션
            DoubleAnimation animation = new DoubleAnimation();
            // Over 0.2 s, the first third accelerates and the last third decelerates. Because From
            // is explicit, a change made while an earlier animation runs starts from the angle
            // currently shown, not from the old target.
            animation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            animation.AccelerationRatio = 0.33;
            animation.DecelerationRatio = 0.33;
            animation.From = fromAngle;
            // Compose hands off without dropping a running animation; the rotation ends at
            // toAngle. Angle itself already holds the new value, so CropRect and hit tests use the
            // target while the image is still turning.
            animation.To = toAngle;
            
            // 각도를 조정함
            adorned.LayoutTransform.BeginAnimation(
                RotateTransform.AngleProperty,
                animation,
                HandoffBehavior.Compose);
        }

        /// <summary>
        /// 핸들 및 위치 이동 인식 테스트
        /// </summary>
        private bool HitTest(PointF pt)
        {
            // 마우스 타겟 사각형 가져옴
            RectF cropRect = CropRect;            

            // 회전 스타일 가져오기
            Transform2D t = Transform2D.Create();
            // Handle positions are rotated by -Angle around the crop center, which matches the
            // rotation used for drawing once the animation has settled.
            t.Rotate(-Angle, cropRect.Center.X, cropRect.Center.Y);

            // 방향 점
            PointF ptLeft = t.GetTransformPoint(PointF.Create(cropRect.Left, cropRect.Center.Y));
            PointF ptRight = t.GetTransformPoint(PointF.Create(cropRect.Right, cropRect.Center.Y));
            PointF ptTop = t.GetTransformPoint(PointF.Create(cropRect.Center.X, cropRect.Top));
            PointF ptBottom = t.GetTransformPoint(PointF.Create(cropRect.Center.X, cropRect.Bottom));

            // 코너 점
            PointF ptLeftTop = t.GetTransformPoint(cropRect.LeftTop);
            PointF ptRightTop = t.GetTransformPoint(cropRect.RightTop);
            PointF ptLeftBottom = t.GetTransformPoint(cropRect.LeftBottom);
            PointF ptRightBottom = t.GetTransformPoint(cropRect.RightBottom);            

            // 사각형
            RectF rcLeft = RectF.CreateFromCenter(ptLeft, 10f, 10f);
            RectF rcRight = RectF.CreateFromCenter(ptRight, 10f, 10f);
            RectF rcTop = RectF.CreateFromCenter(ptTop, 10f, 10f);
            RectF rcBottom = RectF.CreateFromCenter(ptBottom, 10f, 10f);            

            RectF rcLeftTop = RectF.CreateFromCenter(ptLeftTop, 10f, 10f);
            RectF rcLeftBottom = RectF.CreateFromCenter(ptLeftBottom, 10f, 10f);
            RectF rcRightTop = RectF.CreateFromCenter(ptRightTop, 10f, 10f);
            RectF rcRightBottom = RectF.CreateFromCenter(ptRightBottom, 10f, 10f);

            // 핸들 위치 대상이 되는지 확인함
            if (rcLeft.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.Left;
                return true;
            }
            else if (rcRight.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.Right;
                return true;
            }
            else if (rcTop.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.Top;
                return true;
            }
            else if (rcBottom.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.Bottom;
                return true;
            }

            // 핸들 스타일 대상이 되는지 확인함
            else if (rcLeftTop.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.LeftTop;
                return true;
            }
            else if (rcLeftBottom.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.LeftBottom;
                return true;
            }
            else if (rcRightTop.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.RightTop;
                return true;
            }
            else if (rcRightBottom.Contains((float)pt.X, (float)pt.Y))
            {
                HitTestMode = eHitTestMode.RightBottom;
                return true;
            }
            
            // 마우스 이동처리
            if (RenderCropGeometry.FillContains(new Point(pt.X, pt.Y)))
            {
                HitTestMode = eHitTestMode.Object;
                return true;
            }
            
            // A miss leaves the press unhandled and sets no drag state.
            HitTestMode = eHitTestMode.None;
            return false;
        }

        /// <summary>
        /// 구성 선 그림 (삼등분선)
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="rect"></param>
        private void DrawComposition(DrawingContext drawingContext, Rect rect)
        {
            /// 영역 구함
            OffsetRect viewRect = OffsetRect.Create(0.333f, 0.333f, 0.333f, 0.333f); // 잘라서 가려진 부분 제거
            // Offsets of 0.333 on every side give the middle third of r. For r at (0, 0, 300,
            // 300), that is about 99.9 to 200.1 on both axes, and lines across the full r at those
            // positions form a grid of thirds.
            RectF offset = MathUtil.GetRect(
                viewRect,
                RectF.Create((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height));   // 화면에 보이는 크기

            // 스타일 구함
            SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Colors.White);
            // Guides are brighter while a press is active (0.5) than at rest (0.25).
            brush.Opacity = IsButtonDowned ? 0.5 : .25;
            Pen p = new Pen(brush, 1.5f); // 안 보이지 않게 최소 크기로 지정

            // 상하선
            drawingContext.DrawLine(p, new Point(rect.Left, offset.Top), new Point(rect.Right, offset.Top));
            drawingContext.DrawLine(p, new Point(rect.Left, offset.Bottom), new Point(rect.Right, offset.Bottom));

            // 좌우선
            drawingContext.DrawLine(p, new Point(offset.Left, rect.Top), new Point(offset.Left, rect.Bottom));
            drawingContext.DrawLine(p, new Point(offset.Right, rect.Top), new Point(offset.Right, rect.Bottom));

            // 대각선
            drawingContext.DrawLine(p, rect.TopLeft, rect.BottomRight);
            // Both diagonals of the crop are drawn in the same pen as the thirds.
            drawingContext.DrawLine(p, rect.TopRight, rect.BottomLeft);

            // 테두리 그리기
            SolidColorBrush brush2 = new SolidColorBrush(System.Windows.Media.Colors.White);
            brush2.Opacity = 0.5;

            Pen p2 = new Pen(brush2, 1.5f);
            // The border is drawn last so it lies on top of the guide lines.
            drawingContext.DrawRectangle(null, p2, rect);
        }

        /// <summary>
        /// Crop Rect를 구함
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        private OffsetRect CalcCropRect(Degree angle)
        {
            /// 단계 1. 잘릴 사각형 범위를 계산함
            /// 설정된 값에서 0~1 범위를 넘지 않도록 클램프(범위 처리)함.
            float left = MathUtil.Clamp(rect.Left.Value, 0f, 1f);
            float top = MathUtil.Clamp(rect.Top.Value, 0f, 1f);
            float right = MathUtil.Clamp(rect.Right.Value, 0f, 1f);
            float bottom = MathUtil.Clamp(rect.Bottom.Value, 0f, 1f);

            // 잘릴 사각형의 범위를 계산함
            RectF cropRect = MathUtil.GetRect(
                OffsetRect.Create(left, top, right, bottom),
                ViewRect);

            // 내접하기 위해 잘리는 곳이 보이도록 처리함
            cropRect = MathUtil.ConstraintRect(
                ViewRect, 
                cropRect,                
                -angle);

            /// 단계 2. 사각형 범위를 역으로 해서 오프셋 사각형으로 변환함
            return MathUtil.GetOffsetRect(
                ViewRect,
                cropRect);
        }
        #endregion
    }
}
