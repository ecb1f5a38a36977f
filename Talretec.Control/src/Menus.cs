using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Talretec.Control
{
    /// <summary>
    /// The frame's menu bar. Its menu items line up from the left; PlacementAppActor is a strip
    /// at the right end for the buttons of menuItemType="AppActor" items.
    /// </summary>
    public class MenuBar : Menu
    {
        private readonly ItemsControl placementAppActor = new ItemsControl();

        public MenuBar()
        {
            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.SetValue(DockPanel.LastChildFillProperty, false);
            ItemsPanel = new ItemsPanelTemplate(panel);

            FrameworkElementFactory strip = new FrameworkElementFactory(typeof(StackPanel));
            strip.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            placementAppActor.ItemsPanel = new ItemsPanelTemplate(strip);
            Items.Add(placementAppActor);
        }

        /// <summary>
        /// Whether a top menu item opens its toolbox when clicked.
        /// </summary>
        public bool IsEnableToolbox { get; set; }

        public ItemsControl PlacementAppActor
        {
            get { return placementAppActor; }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item == placementAppActor || base.IsItemItsOwnContainerOverride(item);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            DockPanel.SetDock((UIElement)element, item == placementAppActor ? Dock.Right : Dock.Left);
        }
    }

    /// <summary>
    /// A top or sub menu item. A top item with a TopLevelToolbox opens that toolbox below itself
    /// when clicked (if its menu bar enables toolboxes); a second click or a click on one of the
    /// toolbox's buttons closes it.
    /// </summary>
    public class MenuBarItem : MenuItem
    {
        private readonly Popup toolboxPopup = new Popup { Placement = PlacementMode.Bottom, StaysOpen = true };
        private ToolBox topLevelToolbox;

        public MenuBarItem()
        {
            toolboxPopup.PlacementTarget = this;
            toolboxPopup.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => toolboxPopup.IsOpen = false));
        }

        public ToolBox TopLevelToolbox
        {
            get { return topLevelToolbox; }
            set
            {
                topLevelToolbox = value;
                toolboxPopup.Child = value == null ? null : new Border
                {
                    Background = SystemColors.MenuBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = value
                };
            }
        }

        protected override void OnClick()
        {
            base.OnClick();

            MenuBar menuBar = ItemsControl.ItemsControlFromItemContainer(this) as MenuBar;
            if (topLevelToolbox != null && menuBar != null && menuBar.IsEnableToolbox)
            {
                toolboxPopup.IsOpen = !toolboxPopup.IsOpen;
            }
        }
    }

    /// <summary>
    /// A ribbon-like strip of toolbox groups.
    /// </summary>
    public class ToolBox : ContentControl
    {
        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };

        public ToolBox()
        {
            Content = panel;
        }

        public void Add(UIElement element)
        {
            panel.Children.Add(element);
        }
    }

    /// <summary>
    /// A captioned group of a toolbox. Its children run top to bottom in columns of the height
    /// given to the constructor. Each child may carry a score (priority) for the group.
    /// </summary>
    public class ToolBoxItem : GroupBox
    {
        public static readonly DependencyProperty ScoreProperty =
            DependencyProperty.RegisterAttached("Score", typeof(int), typeof(ToolBoxItem), new PropertyMetadata(0));

        private readonly WrapPanel panel = new WrapPanel { Orientation = Orientation.Vertical };

        public ToolBoxItem(int height)
        {
            panel.Height = height;
            Content = panel;
        }

        public UIElementCollection Children
        {
            get { return panel.Children; }
        }

        public static void SetScore(UIElement element, int value)
        {
            element.SetValue(ScoreProperty, value);
        }

        public static int GetScore(UIElement element)
        {
            return (int)element.GetValue(ScoreProperty);
        }
    }

    /// <summary>
    /// The caption area of the frame's borderless window: dragging its free parts moves the
    /// window.
    /// </summary>
    public class TitleBar : ItemsControl
    {
        public TitleBar()
        {
            // A background (Transparent at least) makes the empty parts of the bar hit-testable.
            Background = System.Windows.Media.Brushes.Transparent;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            Window window = Window.GetWindow(this);
            if (window != null && e.Handled == false && e.ButtonState == MouseButtonState.Pressed)
            {
                window.DragMove();
                e.Handled = true;
            }
        }
    }
}
