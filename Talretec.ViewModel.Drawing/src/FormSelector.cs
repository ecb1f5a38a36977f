/*
 * Tracks which form view models are selected and computes the on-screen handles drawn around each
 * one. FormSelector listens to the forms view model, keeps a list of FormSelectItem wrappers,
 * pushes the forms' scale into each wrapper and raises PropertyChanged("Collection") whenever the
 * selection is replaced. Each FormSelectItem listens to its own view model and lazily builds a
 * HandlePos and a border Geometry from the view model's Rect and Angle and the scale, dropping
 * both caches when any of these inputs changes. FormSelectorUndoItem records the selection as
 * indices into the forms collection and swaps it back in around the grouped undo and redo steps.
 */
using System;
using System.Runtime.CompilerServices;
using Talretec.Type;
using Talretec.Util;
using System.ComponentModel;
using System.Windows.Media;

namespace Talretec.ViewModel.Drawing
{
    /// <summary>
    /// Eleven points for one selected form: the four edge midpoints, the four corners and the
    /// centre of its transformed box, plus the rotation and menu handle positions. They are set
    /// only through Create.
    /// </summary>
    public class HandlePos
    {
        public PointF Left { get; private set; }
        public PointF Top { get; private set; }
        public PointF Right { get; private set; }
        public PointF Bottom { get; private set; }
        public PointF LeftTop { get; private set; }
        public PointF RightTop { get; private set; }
        public PointF LeftBottom { get; private set; }
        public PointF RightBottom { get; private set; }
        public PointF Center { get; private set; }
        public PointF Rotation { get; private set; }
        public PointF Menu { get; private set; }

        /// <summary>
        /// Each of the eleven points must be non-null; a missing one throws through
        /// Debug.AssertThrow before any property is assigned.
        /// </summary>
        private HandlePos(PointF left, PointF top, PointF right, PointF bottom,
                          PointF leftTop, PointF rightTop, PointF leftBottom, PointF rightBottom,
                          PointF center, PointF rotation, PointF menu)
        {
            Debug.AssertThrow(left != null);
            Debug.AssertThrow(top != null);
            Debug.AssertThrow(right != null);
            Debug.AssertThrow(bottom != null);
            Debug.AssertThrow(leftTop != null);
            Debug.AssertThrow(rightTop != null);
            Debug.AssertThrow(leftBottom != null);
            Debug.AssertThrow(rightBottom != null);
            Debug.AssertThrow(center != null);
            Debug.AssertThrow(rotation != null);
            Debug.AssertThrow(menu != null);
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            LeftTop = leftTop;
            RightTop = rightTop;
            LeftBottom = leftBottom;
            RightBottom = rightBottom;
            Center = center;
            Rotation = rotation;
            Menu = menu;
        }

        public static HandlePos Create(PointF left, PointF top, PointF right, PointF bottom,
                                       PointF leftTop, PointF rightTop, PointF leftBottom, PointF rightBottom,
                                       PointF center, PointF rotation, PointF menu)
        {
            return new HandlePos(left, top, right, bottom,
                                 leftTop, rightTop, leftBottom, rightBottom,
                                 center, rotation, menu);
        }
    }

    /// <summary>
    /// Wraps one selected FormViewModel together with the view scale and caches the handle and
    /// border geometry derived from them. As a FormMenu it offers a single menu entry.
    /// </summary>
    public class FormSelectItem : System.IDisposable, FormMenu
    {
        private FormViewModel formViewModel;
        private Pair<Single, Single> scale = Pair<Single, Single>.Create(1, 1);
        /// <summary>
        /// Both caches stay null until first read. Every setter, Dispose and a Transformation
        /// notification from the view model reset them to null, and the getters rebuild them on
        /// demand.
        /// </summary>
        private HandlePos cachedHandlePos = null;
        private Geometry cachedBorder = null;

        /// <summary>
        /// One entry, index 0, which DrawMenuItem renders; a subclass that changes the count should
        /// also override DrawMenuItem.
        /// </summary>
        public virtual Int32 MenuItemCount
        {
            get { return 1; }
        }

        public FormViewModel FormViewModel
        {
            get { return formViewModel; }
            // Only the constructor calls this private setter, so each item subscribes to its view
            // model once, and Dispose removes that handler.
            private set
            {
                Debug.AssertThrow(value != null);
                formViewModel = value;
                formViewModel.PropertyChanged += new PropertyChangedEventHandler(FormViewModel_PropertyChanged);
                cachedHandlePos = null;
                cachedBorder = null;
            }
        }

        public Pair<Single, Single> Scale
        {
            private get { return scale; }
            set
            {
                // Both factors must be non-zero; a zero factor would collapse the handle transform
                // onto a line.
                Debug.AssertThrow(value != null);
                Debug.AssertThrow(value.Value1 != 0 && value.Value2 != 0, eErrorCode.InvalidValue);
                scale = value;
                cachedHandlePos = null;
                cachedBorder = null;
            }
        }

        public Transformation Transformation
        {
            get { return FormViewModel.Transformation; }
            // The caches are cleared here directly because FormViewModel's own Transformation
            // setter raises no PropertyChanged; the event handler below fires only on the model's
            // observer updates.
            set
            {
                FormViewModel.Transformation = value;
                cachedHandlePos = null;
                cachedBorder = null;
            }
        }

        public RectF Rect
        {
            // Render-unit rectangle from the view model; its height can be negative, which
            // CalcRotationHandlePos takes into account.
            get { return FormViewModel.Rect; }
        }

        public Degree Angle
        {
            get { return FormViewModel.Angle; }
        }

        public HandlePos HandlePos
        {
            get
            {
                if (cachedHandlePos == null)
                {
                    // Maps the unrotated rect into scaled, rotated view space: move its centre to
                    // the origin, scale, rotate about the origin, then move it to the scaled
                    // centre. For a rect centred at (50, 20) with scale (2, 1), the Center handle
                    // lands at (100, 20).
                    RectF rect = Rect;
                    Degree angle = Angle;
                    Single scaleX = Scale.Value1;
                    Single scaleY = Scale.Value2;
                    // Within 45 degrees of a quarter turn the box's width runs nearer the screen's
                    // vertical axis, so the X and Y factors are swapped before rotating. For
                    // example, 100 degrees swaps, while 30 and 315 do not; an angle outside 0 to
                    // 360 never swaps.
                    if ((45 <= angle.Value && angle.Value < 135)
                        || (225 <= angle.Value && angle.Value < 315))
                    {
                        Single temp = scaleX;
                        scaleX = scaleY;
                        scaleY = temp;
                    }

                    Transform2D tmpTransform = Transform2D.Create();
                    tmpTransform.Translate(-rect.Center.X, -rect.Center.Y);
                    tmpTransform.Scale(scaleX, scaleY, 0, 0);
                    tmpTransform.Rotate(angle, 0, 0);
                    // The centre is placed with the unswapped factors, read from the field, which
                    // holds the same value as Scale.
                    tmpTransform.Translate(rect.Center.X * scale.Value1, rect.Center.Y * scale.Value2);
                    // Kept in a local because the rotation handle is placed relative to it.
                    PointF top = tmpTransform.GetTransformPoint(PointF.Create(rect.Center.X, rect.Top));

                    cachedHandlePos = HandlePos.Create(
                        tmpTransform.GetTransformPoint(PointF.Create(rect.Left, rect.Center.Y)),
                        top,
                        tmpTransform.GetTransformPoint(PointF.Create(rect.Right, rect.Center.Y)),
                        tmpTransform.GetTransformPoint(PointF.Create(rect.Center.X, rect.Bottom)),
                        tmpTransform.GetTransformPoint(rect.LeftTop),
                        tmpTransform.GetTransformPoint(rect.RightTop),
                        tmpTransform.GetTransformPoint(rect.LeftBottom),
                        tmpTransform.GetTransformPoint(rect.RightBottom),
                        tmpTransform.GetTransformPoint(rect.Center),
                        CalcRotationHandlePos(top),
                        CalcMenuHandlePos()
                    );
                }
                return cachedHandlePos;
            }
        }

        public Geometry Border
        {
            get
            {
                if (cachedBorder == null)
                {
                    // Closed outline through the four transformed corners in the order LeftTop,
                    // RightTop, RightBottom, LeftBottom; IsClosed adds the final edge back to
                    // LeftTop. Reading HandlePos here also builds that cache if it is empty.
                    LineSegment tmpLineSegment1 = new LineSegment();
                    tmpLineSegment1.Point = new System.Windows.Point(HandlePos.RightTop.X, HandlePos.RightTop.Y);
                    LineSegment tmpLineSegment2 = new LineSegment();
                    tmpLineSegment2.Point = new System.Windows.Point(HandlePos.RightBottom.X, HandlePos.RightBottom.Y);
                    LineSegment tmpLineSegment3 = new LineSegment();
                    tmpLineSegment3.Point = new System.Windows.Point(HandlePos.LeftBottom.X, HandlePos.LeftBottom.Y);
                    PathSegmentCollection tmpPathSegmentCollection = new PathSegmentCollection();
                    tmpPathSegmentCollection.Add(tmpLineSegment1);
                    tmpPathSegmentCollection.Add(tmpLineSegment2);
                    tmpPathSegmentCollection.Add(tmpLineSegment3);
                    PathFigure tmpPathFigure = new PathFigure();
                    tmpPathFigure.StartPoint = new System.Windows.Point(HandlePos.LeftTop.X, HandlePos.LeftTop.Y);
                    tmpPathFigure.Segments = tmpPathSegmentCollection;
                    tmpPathFigure.IsClosed = true;
                    PathFigureCollection tmpPathFigureCollection = new PathFigureCollection();
                    tmpPathFigureCollection.Add(tmpPathFigure);
                    cachedBorder = new System.Windows.Media.PathGeometry(tmpPathFigureCollection);
                }
                return cachedBorder;
            }
        }

        /// <summary>
        /// Assigns through the property setters so that the null and zero checks run and the view
        /// model subscription is made.
        /// </summary>
        private FormSelectItem(FormViewModel formViewModel, Pair<Single, Single> scale)
        {
            Debug.AssertThrow(formViewModel != null);
            Debug.AssertThrow(scale != null);
            FormViewModel = formViewModel;
            Scale = scale;
        }

        public static FormSelectItem Create(FormViewModel formViewModel, Pair<Single, Single> scale)
        {
            return new FormSelectItem(formViewModel, scale);
        }

        /// <summary>
        /// Only unsubscribes and drops the caches; the wrapped view model stays alive and usable by
        /// others.
        /// </summary>
        public void Dispose()
        {
            FormViewModel.PropertyChanged -= FormViewModel_PropertyChanged;
            cachedHandlePos = null;
            cachedBorder = null;
        }

        /// <summary>
        /// Draws index 0 as a white X across itemRect with a pen of width 2; any other index draws
        /// nothing.
        /// </summary>
        public virtual void DrawMenuItem(DrawingContext drawingContext, System.Windows.Rect itemRect, Int32 menuIndex)
        {
            Debug.AssertThrow(drawingContext != null);
            Debug.AssertThrow(true);
            if (menuIndex == 0)
            {
                SolidColorBrush tmpSolidColorBrush = new SolidColorBrush(System.Windows.Media.Colors.White);
                System.Windows.Media.Pen tmpPen = new System.Windows.Media.Pen(tmpSolidColorBrush, 2);
                drawingContext.DrawLine(tmpPen, itemRect.TopLeft, itemRect.BottomRight);
                drawingContext.DrawLine(tmpPen, itemRect.TopRight, itemRect.BottomLeft);
            }
        }

        /// <summary>
        /// Only the Transformation notification invalidates the caches; any other property name
        /// leaves them untouched.
        /// </summary>
        private void FormViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.AssertThrow(e != null);
            if (e.PropertyName == "Transformation")
            {
                cachedHandlePos = null;
                cachedBorder = null;
            }
        }

        /// <summary>
        /// Places the rotation handle by asking a unit vector for the point at length 25 from the
        /// top-edge midpoint. The direction starts at 270, gains 180 when the height is negative so
        /// that the handle follows a flipped top edge, then adds the form's angle; angle 30 with a
        /// positive height gives 300.
        /// </summary>
        private PointF CalcRotationHandlePos(PointF top)
        {
            Single direction = 270;
            if (Rect.Height < 0)
            {
                direction += 180;
            }
            direction += Angle.Value;
            Vector2D tmpVector = Vector2D.Create(1, Degree.Create(direction));

            return tmpVector.GetPointF(top, 25);
        }

        /// <summary>
        /// Unlike HandlePos, this applies no rotation: the menu handle sits 15 units right of the
        /// scaled right-top corner of the normalized, unrotated box, with the same quarter-turn
        /// swap of the scale factors.
        /// </summary>
        private PointF CalcMenuHandlePos()
        {
            // 박스의 각 변이 축에 평행하도록 normalize된 사각형
            RectF rect = Rect.Clone();
            // The clone above matters: Rect hands out the view model's cached instance, so
            // normalizing it in place would alter that cache.
            rect.Normalize();

            Degree angle = Angle;
            Single tmpScaleX = Scale.Value1;
            Single tmpScaleY = Scale.Value2;
            if ((45 <= angle.Value && angle.Value < 135)
                || (225 <= angle.Value && angle.Value < 315))
            {
                Single temp = tmpScaleX;
                tmpScaleX = tmpScaleY;
                tmpScaleY = temp;
            }

            Transform2D tmpTransform = Transform2D.Create();
            tmpTransform.Translate(-rect.Center.X, -rect.Center.Y);
            tmpTransform.Scale(tmpScaleX, tmpScaleY, 0, 0);
            tmpTransform.Translate(rect.Center.X * scale.Value1, rect.Center.Y * scale.Value2);
            PointF point = tmpTransform.GetTransformPoint(rect.RightTop);
            // The 15-unit offset is added after the transform, so the scale does not multiply it.
            point.X += 15;
            return point;
        }
    }

    /// <summary>
    /// Owns the current selection for one FormsViewModel and keeps every selected item's scale
    /// equal to the forms' scale.
    /// </summary>
    public class FormSelector : System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        private FormsViewModel formsViewModel;
        private Pair<Single, Single> scale = Pair<Single, Single>.Create(1, 1);
        /// <summary>
        /// Selected items in selection order; each holds a PropertyChanged subscription on its view
        /// model until it is disposed.
        /// </summary>
        private List<FormSelectItem> collection = List<FormSelectItem>.Create();
        private event PropertyChangedEventHandler propertyChangedEvent;

        private FormsViewModel FormsViewModel
        {
            get { return formsViewModel; }
            set { Debug.AssertThrow(value != null); formsViewModel = value; }
        }

        private Pair<Single, Single> Scale
        {
            get { return scale; }
            set
            {
                Debug.AssertThrow(value != null);
                Debug.AssertThrow(value.Value1 != 0 && value.Value2 != 0, eErrorCode.InvalidValue);
                scale = value;
            }
        }

        public List<FormSelectItem> Collection
        {
            get { return collection; }
            // Replacing the list this way neither disposes the old items nor raises
            // PropertyChanged.
            set { Debug.AssertThrow(value != null); collection = value; }
        }

        /// <summary>
        /// Indices of the selected view models within FormsViewModel.Collection, found by IndexOf
        /// and kept in selection order; the list is rebuilt on every read.
        /// Select(List&lt;Int32&gt;) maps such a list back to items.
        /// </summary>
        public List<Int32> FormIndexList
        {
            get
            {
                List<Int32> list = List<Int32>.Create();
                foreach (FormSelectItem selectedFormViewModel in Collection)
                {
                    list.Add(this.FormsViewModel.Collection.IndexOf(selectedFormViewModel.FormViewModel));
                }
                return list;
            }
        }

        private FormSelector(FormsViewModel formsViewModel)
        {
            Debug.AssertThrow(formsViewModel != null);
            FormsViewModel = formsViewModel;
            FormsViewModel.PropertyChanged += new PropertyChangedEventHandler(FormsViewModel_PropertyChanged);
            // Copies the forms' current scale; the collection is still empty, so no item receives
            // it yet.
            ResetScale();
        }

        public static FormSelector Create(FormsViewModel formsViewModel)
        {
            return new FormSelector(formsViewModel);
        }

        public void Dispose()
        {
            // Removal with a freshly built delegate still matches the one added, because delegates
            // compare by target and method. After this FormsViewModel is null, so FormIndexList,
            // ResetScale and Select(List<Int32>) must not be called.
            FormsViewModel.PropertyChanged -= new PropertyChangedEventHandler(FormsViewModel_PropertyChanged);
            formsViewModel = null;
            Collection.Dispose();
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Synchronized add and remove lock on this instance while the handler list changes.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { propertyChangedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { propertyChangedEvent -= value; }
        }

        /// <summary>
        /// Public so that FormSelectorUndoItem can raise Collection after restoring a selection.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            Debug.AssertThrow(propertyName != null);
            if (propertyChangedEvent != null)
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        private void FormsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.AssertThrow(e != null);
            // A Scale change is pushed into every item; a Collection change empties the selection
            // without raising this selector's own Collection notification.
            if (e.PropertyName == "Scale")
            {
                ResetScale();
            }
            else if (e.PropertyName == "Collection")
            {
                Collection.Dispose();
            }
        }

        private void ResetScale()
        {
            Scale = FormsViewModel.Scale;
            foreach (FormSelectItem tempFormViewModel in Collection)
            {
                // Every item receives the same Pair instance as this selector, and each item's
                // setter clears its cached geometry.
                tempFormViewModel.Scale = Scale;
            }
        }

        /// <summary>
        /// Matches by reference identity, not equality; a null argument is never reported as
        /// selected.
        /// </summary>
        public Boolean Contains(FormViewModel formViewModel)
        {
            if (formViewModel == null)
            {
                return false;
            }

            foreach (FormSelectItem temp in Collection)
            {
                if (Object.ReferenceEquals(temp.FormViewModel, formViewModel))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces the whole selection with a single item.
        /// </summary>
        public void Select(FormViewModel formViewModel)
        {
            Debug.AssertThrow(formViewModel != null);
            // Existing items are disposed before removal, so their PropertyChanged
            // subscriptions are released from the form view models.
            Collection.Dispose();
            Collection.Add(FormSelectItem.Create(formViewModel, Scale));
            NotifyPropertyChanged("Collection");
        }

        public void UnselectAll()
        {
            Collection.Dispose();
            NotifyPropertyChanged("Collection");
        }

        /// <summary>
        /// Replaces the selection with one item per index, in list order. A repeated index yields
        /// two items for the same view model, and an empty list clears the selection; listeners are
        /// notified in either case.
        /// </summary>
        public void Select(List<Int32> formIndexList)
        {
            Debug.AssertThrow(formIndexList != null);
            Collection.Dispose();
            foreach (Int32 i in formIndexList)
            {
                Collection.Add(FormSelectItem.Create(this.FormsViewModel.Collection[i], Scale));
            }
            NotifyPropertyChanged("Collection");
        }
    }

    /// <summary>
    /// Restores the form selection alongside a grouped undo step by exchanging a stored index
    /// snapshot with the current selection on each Undo or Redo.
    /// </summary>
    public class FormSelectorUndoItem : Talretec.DataLogic.GroupUndoItem
    {
        private FormSelector FormSelector { get; set; }
        private List<Int32> FormIndexList { get; set; }

        protected FormSelectorUndoItem(FormSelector formSelector)
        {
            Debug.AssertThrow(formSelector.Collection != null);
            this.FormSelector = formSelector;
            // Snapshot of the selection at the moment the undo item is created.
            FormIndexList = formSelector.FormIndexList;
        }

        public static FormSelectorUndoItem Create(FormSelector formSelector)
        {
            return new FormSelectorUndoItem(formSelector);
        }

        public override void Undo()
        {
            // The current selection is read before base.Undo runs, so it is the one Redo returns
            // to. For example, with snapshot {0, 1} and {2} selected, Undo selects 0 and 1 and
            // keeps {2}; Redo then selects 2 and keeps {0, 1}.
            List<Int32> tmpFormIndexList = FormSelector.FormIndexList;
            base.Undo();
            FormSelector.Select(FormIndexList);
            FormIndexList = tmpFormIndexList;
            FormSelector.NotifyPropertyChanged("Collection");
        }

        public override void Redo()
        {
            // The same exchange in the other direction, again reading the current selection before
            // base.Redo runs.
            List<Int32> tmpFormIndexList = FormSelector.FormIndexList;
            base.Redo();
            FormSelector.Select(FormIndexList);
            FormIndexList = tmpFormIndexList;
            FormSelector.NotifyPropertyChanged("Collection");
        }
    }
}
