using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Talretec.Control.Extensions;
using Talretec.Control.Utility;

namespace Talretec.Control
{
    /// <summary>
    /// A set of pages laid over one another.
    /// </summary>
    public class Pages : Grid
    {
    }

    public class Page : Grid
    {
    }

    /// <summary>
    /// A notice laid over the frame's center area at the FloatType position, moved in from that
    /// edge by the offsets; IsOpen shows or hides it.
    /// </summary>
    public class Toast : ContentControl
    {
        public enum FloatPosition
        {
            Center,
            Left,
            Right,
            Top,
            Bottom,
            LowerLeft,
            LowerRight,
            UpperLeft,
            UpperRight
        }

        private bool isOpen;
        private FloatPosition floatType;
        private double horizontalOffset;
        private double verticalOffset;

        public Toast()
        {
            Template = ControlUtility.CreateBorderTemplate(typeof(Toast));
            FloatType = FloatPosition.Center;
            IsOpen = false;
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; this.SetShown(value); }
        }

        public FloatPosition FloatType
        {
            get { return floatType; }
            set
            {
                floatType = value;
                HorizontalAlignment = (value == FloatPosition.Left || value == FloatPosition.LowerLeft || value == FloatPosition.UpperLeft) ? HorizontalAlignment.Left
                    : (value == FloatPosition.Right || value == FloatPosition.LowerRight || value == FloatPosition.UpperRight) ? HorizontalAlignment.Right
                    : HorizontalAlignment.Center;
                VerticalAlignment = (value == FloatPosition.Top || value == FloatPosition.UpperLeft || value == FloatPosition.UpperRight) ? VerticalAlignment.Top
                    : (value == FloatPosition.Bottom || value == FloatPosition.LowerLeft || value == FloatPosition.LowerRight) ? VerticalAlignment.Bottom
                    : VerticalAlignment.Center;
                updateOffset();
            }
        }

        /// <summary>
        /// The distance from the left or right edge the toast floats at; a horizontally centred
        /// toast moves right (positive) or left.
        /// </summary>
        public double HorizontalOffset
        {
            get { return horizontalOffset; }
            set { horizontalOffset = value; updateOffset(); }
        }

        /// <summary>
        /// The distance from the top or bottom edge the toast floats at; a vertically centred
        /// toast moves down (positive) or up.
        /// </summary>
        public double VerticalOffset
        {
            get { return verticalOffset; }
            set { verticalOffset = value; updateOffset(); }
        }

        private void updateOffset()
        {
            // A toast at the right or bottom edge moves left or up, so a positive offset always
            // keeps it inside the area.
            double x = HorizontalAlignment == HorizontalAlignment.Right ? -horizontalOffset : horizontalOffset;
            double y = VerticalAlignment == VerticalAlignment.Bottom ? -verticalOffset : verticalOffset;
            RenderTransform = new TranslateTransform(x, y);
        }
    }

    /// <summary>
    /// A bar that slides in at one edge of the frame's center area (DockType) over the view. A bar
    /// that is not overlapped makes room for itself: while open it reserves its size in the
    /// workspace area of its edge.
    /// </summary>
    public class AppBar : ContentControl
    {
        private readonly WorkSpaceGrid workSpaceGrid;
        private bool isOpen = true;
        private bool isOverlapped = true;

        public AppBar()
            : this(null)
        {
        }

        public AppBar(WorkSpaceGrid workSpaceGrid)
        {
            this.workSpaceGrid = workSpaceGrid;
            Template = ControlUtility.CreateBorderTemplate(typeof(AppBar));
            DockType = Dock.Bottom;
            SizeChanged += (sender, e) => updateReservedSpace();
        }

        public Dock DockType { get; set; }

        public bool IsOverlapped
        {
            get { return isOverlapped; }
            set { isOverlapped = value; updateReservedSpace(); }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                bool isOpening = value && isOpen == false;
                isOpen = value;
                this.SetShown(value);
                updateReservedSpace();
                if (isOpening)
                {
                    slideIn();
                }
            }
        }

        private void slideIn()
        {
            double distance = (DockType == Dock.Top || DockType == Dock.Left) ? -40 : 40;
            TranslateTransform transform = new TranslateTransform();
            RenderTransform = transform;
            DoubleAnimation animation = new DoubleAnimation(distance, 0, new Duration(TimeSpan.FromSeconds(0.15))) { DecelerationRatio = 1 };
            transform.BeginAnimation((DockType == Dock.Top || DockType == Dock.Bottom) ? TranslateTransform.YProperty : TranslateTransform.XProperty, animation);
        }

        private void updateReservedSpace()
        {
            if (workSpaceGrid == null)
            {
                return;
            }

            bool reserves = isOpen && isOverlapped == false;
            if (DockType == Dock.Top || DockType == Dock.Bottom)
            {
                workSpaceGrid.MinHeight = reserves ? ActualHeight : 0;
            }
            else
            {
                workSpaceGrid.MinWidth = reserves ? ActualWidth : 0;
            }
        }
    }

    /// <summary>
    /// A panel of an app bar that pops out of the bar in its Direction (up from a bottom bar, down
    /// from a top bar) without taking room in the bar; IsOpen shows or hides it.
    /// </summary>
    public class AppBarSubPanel : ContentControl
    {
        public enum DirectionType
        {
            Up,
            Down,
            Left,
            Right
        }

        private bool isOpen = true;
        private DirectionType direction = DirectionType.Up;

        public AppBarSubPanel()
        {
            Template = ControlUtility.CreateBorderTemplate(typeof(AppBarSubPanel));
        }

        public DirectionType Direction
        {
            get { return direction; }
            set { direction = value; InvalidateArrange(); }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set { isOpen = value; this.SetShown(value); }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            bool isVertical = direction == DirectionType.Up || direction == DirectionType.Down;
            base.MeasureOverride(isVertical ? new Size(constraint.Width, double.PositiveInfinity) : new Size(double.PositiveInfinity, constraint.Height));
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size arrangeSize)
        {
            if (VisualChildrenCount > 0)
            {
                UIElement child = (UIElement)GetVisualChild(0);
                Size size = child.DesiredSize;
                switch (direction)
                {
                    case DirectionType.Up:
                        child.Arrange(new Rect(0, -size.Height, arrangeSize.Width, size.Height));
                        break;
                    case DirectionType.Down:
                        child.Arrange(new Rect(0, arrangeSize.Height, arrangeSize.Width, size.Height));
                        break;
                    case DirectionType.Left:
                        child.Arrange(new Rect(-size.Width, 0, size.Width, arrangeSize.Height));
                        break;
                    default:
                        child.Arrange(new Rect(arrangeSize.Width, 0, size.Width, arrangeSize.Height));
                        break;
                }
            }

            return arrangeSize;
        }
    }
}
