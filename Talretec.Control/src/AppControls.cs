using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Control
{
    /// <summary>
    /// A drop-down list of DropDownListItems: it shows their Text, and SelectedValue is the
    /// selected item's Value.
    /// </summary>
    public class DropDownList : System.Windows.Controls.ComboBox
    {
        public DropDownList()
        {
            DisplayMemberPath = "Text";
            SelectedValuePath = "Value";
        }
    }

    public class DropDownListItem
    {
        public DropDownListItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public string Text { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// A toggle that opens its Content in a drop-down, which stays open until the toggle is pressed
    /// again or IsOpen is cleared. IsChecked is a marker the owner sets (e.g. "a filter is
    /// active"), shown as a dot on the toggle.
    /// </summary>
    public class DropDownMenu : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(DropDownMenu),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(DropDownMenu),
            new FrameworkPropertyMetadata(false));

        public DropDownMenu()
        {
            RelativeSource parent = RelativeSource.TemplatedParent;

            FrameworkElementFactory marker = new FrameworkElementFactory(typeof(TextBlock));
            marker.SetValue(TextBlock.TextProperty, "\u25CF ");
            marker.SetBinding(UIElement.VisibilityProperty, new Binding("IsChecked") { RelativeSource = parent, Converter = new BooleanToVisibilityConverter() });
            FrameworkElementFactory arrow = new FrameworkElementFactory(typeof(TextBlock));
            arrow.SetValue(TextBlock.TextProperty, "\u25BE");
            FrameworkElementFactory header = new FrameworkElementFactory(typeof(StackPanel));
            header.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            header.AppendChild(marker);
            header.AppendChild(arrow);

            FrameworkElementFactory toggle = new FrameworkElementFactory(typeof(ToggleButton));
            toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsOpen") { RelativeSource = parent, Mode = BindingMode.TwoWay });
            toggle.AppendChild(header);

            FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, SystemColors.WindowBrush);
            border.SetValue(Border.BorderBrushProperty, SystemColors.ActiveBorderBrush);
            border.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            border.SetValue(Border.PaddingProperty, new Thickness(4));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            FrameworkElementFactory popup = new FrameworkElementFactory(typeof(Popup));
            popup.SetValue(Popup.StaysOpenProperty, true);
            popup.SetValue(Popup.PlacementProperty, PlacementMode.Bottom);
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsOpen") { RelativeSource = parent, Mode = BindingMode.TwoWay });
            popup.AppendChild(border);

            FrameworkElementFactory root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(toggle);
            root.AppendChild(popup);
            Template = new ControlTemplate(typeof(DropDownMenu)) { VisualTree = root };
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public bool? IsChecked
        {
            get { return (bool?)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }
    }

    /// <summary>
    /// A scroll viewer the user pans by dragging its content with the mouse; a released drag
    /// glides on and slows down. IsFixedViewport turns panning off.
    /// </summary>
    public class FlickingScrollViewer : ScrollViewer
    {
        private const double friction = 0.9;
        private Point lastPoint;
        private Vector velocity;
        private bool isDragging;

        public bool IsFixedViewport { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // Focus as ScrollViewer does, without marking the press handled: the window's
            // MouseDown handler still sees it and can count a tap.
            Focus();
            if (IsFixedViewport || (ScrollableWidth <= 0 && ScrollableHeight <= 0))
            {
                return;
            }

            stopGliding();
            lastPoint = e.GetPosition(this);
            velocity = new Vector();
            isDragging = CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (isDragging == false)
            {
                return;
            }

            Point point = e.GetPosition(this);
            velocity = lastPoint - point;
            lastPoint = point;
            ScrollToHorizontalOffset(HorizontalOffset + velocity.X);
            ScrollToVerticalOffset(VerticalOffset + velocity.Y);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (isDragging)
            {
                isDragging = false;
                ReleaseMouseCapture();
                CompositionTarget.Rendering += glide;
            }
        }

        private void glide(object sender, EventArgs e)
        {
            velocity *= friction;
            if (isDragging || velocity.Length < 0.5)
            {
                stopGliding();
                return;
            }

            ScrollToHorizontalOffset(HorizontalOffset + velocity.X);
            ScrollToVerticalOffset(VerticalOffset + velocity.Y);
        }

        private void stopGliding()
        {
            CompositionTarget.Rendering -= glide;
        }
    }

    /// <summary>
    /// A modal message box with one to three captioned buttons, owned by the main window.
    /// ShowDialog returns true when the first button was pressed; Result tells which one was.
    /// </summary>
    public class AppDialog : Window
    {
        public enum ResultType
        {
            None,
            Button1,
            Button2,
            Button3,
            OK = Button1,
            Extra = Button2,
            Cancel = Button3
        }

        private ResultType result;

        public AppDialog(string title, string message, string button1)
            : this(title, message, new[] { button1 })
        {
        }

        public AppDialog(string title, string message, string button1, string button2)
            : this(title, message, new[] { button1, button2 })
        {
        }

        public AppDialog(string title, string message, string button1, string button2, string button3)
            : this(title, message, new[] { button1, button2, button3 })
        {
        }

        private AppDialog(string title, string message, string[] buttons)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            MinWidth = 300;
            MaxWidth = 600;

            Window owner = Application.Current != null ? Application.Current.MainWindow : null;
            if (owner != null && owner != this && owner.IsVisible)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Closed by its X or Alt+F4, the dialog reports its last button: the cancel callers test.
            result = ResultType.Button1 + buttons.Length - 1;
            StackPanel buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            for (int i = 0; i < buttons.Length; i++)
            {
                ResultType buttonResult = ResultType.Button1 + i;
                Button button = new Button { Content = buttons[i], MinWidth = 80, Margin = new Thickness(8, 0, 0, 0), IsDefault = i == 0 };
                button.Click += (sender, e) =>
                {
                    result = buttonResult;
                    DialogResult = buttonResult == ResultType.Button1;
                };
                buttonPanel.Children.Add(button);
            }

            DockPanel panel = new DockPanel { Margin = new Thickness(16) };
            DockPanel.SetDock(buttonPanel, Dock.Bottom);
            panel.Children.Add(buttonPanel);
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 16) });
            Content = panel;
        }

        /// <summary>
        /// The pressed button; the last one when the dialog was closed without one.
        /// </summary>
        public ResultType Result
        {
            get { return result; }
        }
    }

    /// <summary>
    /// A small modeless "please wait" window over the main window, shown while a background job
    /// runs and closed by its owner code.
    /// </summary>
    public class WaitDialog : Window
    {
        public WaitDialog()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            Topmost = true;

            Window owner = Application.Current != null ? Application.Current.MainWindow : null;
            if (owner != null && owner != this && owner.IsVisible)
            {
                Owner = owner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            Content = new ProgressBar { IsIndeterminate = true, Width = 200, Height = 16, Margin = new Thickness(16) };
        }
    }
}
