using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Talretec.Control.Utility;

namespace Talretec.Control
{
    /// <summary>
    /// The image, caption, shortcut text and sub-menu arrow that the frame's buttons show, in one
    /// horizontal row. The caption is access text, so "Open(_O)" underlines O.
    /// </summary>
    internal sealed class ImageTextPanel : StackPanel
    {
        public readonly Image Image = new Image { Stretch = Stretch.Uniform, Visibility = Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Center };
        public readonly AccessText Text = new AccessText { VerticalAlignment = VerticalAlignment.Center };
        public readonly TextBlock Gesture = new TextBlock { Margin = new Thickness(12, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
        public readonly TextBlock Arrow = new TextBlock { Text = "\u25B8", Margin = new Thickness(8, 0, 0, 0), Visibility = Visibility.Collapsed, VerticalAlignment = VerticalAlignment.Center };

        public ImageTextPanel()
        {
            Orientation = Orientation.Horizontal;
            Children.Add(Image);
            Children.Add(Text);
            Children.Add(Gesture);
            Children.Add(Arrow);
        }

        public double ImageMargin
        {
            get { return Image.Margin.Left; }
            set { Image.Margin = new Thickness(value); }
        }

        /// <summary>
        /// Loads the image from a file path; the image shows only when it loaded.
        /// </summary>
        public void SetImagePath(string path)
        {
            Image.Source = ControlUtility.LoadImage(path);
            Image.Visibility = Image.Source != null ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>
    /// A button showing an image, a caption, a shortcut text and a sub-menu arrow. The image
    /// starts hidden; the callers show what the button has.
    /// </summary>
    public class ImageButton : Button
    {
        private readonly ImageTextPanel panel = new ImageTextPanel();

        public ImageButton()
        {
            Content = panel;
        }

        public double ImageMargin
        {
            get { return panel.ImageMargin; }
            set { panel.ImageMargin = value; }
        }

        public ImageSource ImageSource
        {
            get { return panel.Image.Source; }
            set { panel.Image.Source = value; }
        }

        public double ImageWidth
        {
            get { return panel.Image.Width; }
            set { panel.Image.Width = value; }
        }

        public double ImageHeight
        {
            get { return panel.Image.Height; }
            set { panel.Image.Height = value; }
        }

        public string Text
        {
            get { return panel.Text.Text; }
            set { panel.Text.Text = value; }
        }

        public string InputGestureText
        {
            get { return panel.Gesture.Text; }
            set { panel.Gesture.Text = value; }
        }

        public Visibility ImageVisibility
        {
            get { return panel.Image.Visibility; }
            set { panel.Image.Visibility = value; }
        }

        public Visibility TextVisibility
        {
            get { return panel.Text.Visibility; }
            set { panel.Text.Visibility = value; }
        }

        public Visibility InputGestureTextVisibility
        {
            get { return panel.Gesture.Visibility; }
            set { panel.Gesture.Visibility = value; }
        }

        public Visibility SubMenuVisibility
        {
            get { return panel.Arrow.Visibility; }
            set { panel.Arrow.Visibility = value; }
        }
    }

    /// <summary>
    /// A toggle button whose image (given as file paths) follows its state: CheckedImage while
    /// checked, DisabledImage while disabled, ImageSource otherwise. A missing state image falls
    /// back to ImageSource.
    /// </summary>
    public class ImageToggleButton : ToggleButton
    {
        private readonly ImageTextPanel panel = new ImageTextPanel();
        private string imageSource;
        private string checkedImage;
        private string disabledImage;
        private Visibility imageVisibility = Visibility.Visible;

        public ImageToggleButton()
        {
            Content = panel;
            IsEnabledChanged += (sender, e) => updateImage();
        }

        public double ImageMargin
        {
            get { return panel.ImageMargin; }
            set { panel.ImageMargin = value; }
        }

        public string ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; updateImage(); }
        }

        public string CheckedImage
        {
            get { return checkedImage; }
            set { checkedImage = value; updateImage(); }
        }

        public string DisabledImage
        {
            get { return disabledImage; }
            set { disabledImage = value; updateImage(); }
        }

        public double ImageWidth
        {
            get { return panel.Image.Width; }
            set { panel.Image.Width = value; }
        }

        public double ImageHeight
        {
            get { return panel.Image.Height; }
            set { panel.Image.Height = value; }
        }

        public string Text
        {
            get { return panel.Text.Text; }
            set { panel.Text.Text = value; }
        }

        public string InputGestureText
        {
            get { return panel.Gesture.Text; }
            set { panel.Gesture.Text = value; }
        }

        /// <summary>
        /// Whether the image part shows (when there is an image).
        /// </summary>
        public Visibility ImageVisibility
        {
            get { return imageVisibility; }
            set { imageVisibility = value; updateImage(); }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            updateImage();
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            updateImage();
        }

        private void updateImage()
        {
            string path = imageSource;
            if (IsEnabled == false && string.IsNullOrEmpty(disabledImage) == false)
            {
                path = disabledImage;
            }
            else if (IsChecked == true && string.IsNullOrEmpty(checkedImage) == false)
            {
                path = checkedImage;
            }

            panel.SetImagePath(path);
            if (panel.Image.Source != null)
            {
                panel.Image.Visibility = imageVisibility;
            }
        }
    }

    /// <summary>
    /// A split button: the main part runs the Command, the arrow part drops down the added items.
    /// </summary>
    public class TwoPartButton : Button
    {
        private readonly ImageTextPanel panel = new ImageTextPanel();
        private readonly DropDownPart dropDown;
        private string imageSource;

        public TwoPartButton()
        {
            dropDown = new DropDownPart(this);
            ToggleButton arrow = new ToggleButton { Content = "\u25BE", Margin = new Thickness(6, 0, 0, 0), Padding = new Thickness(2, 0, 2, 0) };
            arrow.SetBinding(ToggleButton.IsCheckedProperty, new System.Windows.Data.Binding("IsOpen") { Source = dropDown.Popup, Mode = System.Windows.Data.BindingMode.TwoWay });

            DockPanel content = new DockPanel();
            DockPanel.SetDock(arrow, Dock.Right);
            content.Children.Add(arrow);
            content.Children.Add(dropDown.Popup);
            content.Children.Add(panel);
            Content = content;
        }

        public string ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; panel.SetImagePath(value); }
        }

        public string Text
        {
            get { return panel.Text.Text; }
            set { panel.Text.Text = value; }
        }

        /// <summary>
        /// Adds an element (a button, a Pages set ...) to the drop-down part.
        /// </summary>
        public void AddItem(object item)
        {
            dropDown.Add(item);
        }
    }

    /// <summary>
    /// A button that only drops down its added items.
    /// </summary>
    public class ComboButton : Button
    {
        private readonly ImageTextPanel panel = new ImageTextPanel();
        private readonly DropDownPart dropDown;
        private string imageSource;

        public ComboButton()
        {
            dropDown = new DropDownPart(this);
            panel.Arrow.Text = "\u25BE";
            panel.Arrow.Visibility = Visibility.Visible;
            panel.Children.Add(dropDown.Popup);
            Content = panel;
        }

        public string ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; panel.SetImagePath(value); }
        }

        public string Text
        {
            get { return panel.Text.Text; }
            set { panel.Text.Text = value; }
        }

        public void AddItem(object item)
        {
            dropDown.Add(item);
        }

        protected override void OnClick()
        {
            base.OnClick();
            dropDown.Popup.IsOpen = !dropDown.Popup.IsOpen;
        }
    }

    /// <summary>
    /// The popup list of a split or combo button, opened below the button. It stays open until
    /// its button is pressed again or one of its items is clicked.
    /// </summary>
    internal sealed class DropDownPart
    {
        public readonly Popup Popup;
        private readonly StackPanel items = new StackPanel();

        public DropDownPart(UIElement owner)
        {
            Popup = new Popup
            {
                PlacementTarget = owner,
                Placement = PlacementMode.Bottom,
                StaysOpen = true,
                Child = new Border
                {
                    Background = SystemColors.MenuBrush,
                    BorderBrush = SystemColors.ActiveBorderBrush,
                    BorderThickness = new Thickness(1),
                    Child = items
                }
            };
            items.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) => Popup.IsOpen = false));
        }

        public void Add(object item)
        {
            UIElement element = item as UIElement;
            if (element != null)
            {
                items.Children.Add(element);
            }
        }
    }

    /// <summary>
    /// A menu item with an image and a text, the menu form of the split and combo buttons: its items
    /// form a sub menu.
    /// </summary>
    public class ImageMenuItem : MenuItem
    {
        private readonly Image image = new Image { Stretch = Stretch.Uniform };
        private string imageSource;

        public ImageMenuItem()
        {
            Icon = image;
        }

        public double ImageMargin
        {
            get { return image.Margin.Left; }
            set { image.Margin = new Thickness(value); }
        }

        public string ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; image.Source = ControlUtility.LoadImage(value); }
        }

        public string Text
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public void AddItem(object item)
        {
            Items.Add(item);
        }
    }

    /// <summary>
    /// The menu form of a split button.
    /// </summary>
    public class TwoPartButtonItem : ImageMenuItem
    {
    }

    /// <summary>
    /// The menu form of a combo button.
    /// </summary>
    public class ComboButtonItem : ImageMenuItem
    {
    }
}
