using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Talretec.Control.Utility;

namespace Talretec.Control
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
    }

    /// <summary>
    /// A combo box item with a text and an optional icon.
    /// </summary>
    public class ComboBoxItem : System.Windows.Controls.ComboBoxItem
    {
        public ComboBoxItem(string text)
            : this(text, null)
        {
        }

        public ComboBoxItem(string text, string imagePath)
        {
            StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
            if (string.IsNullOrEmpty(imagePath) == false)
            {
                panel.Children.Add(new Image { Source = ControlUtility.LoadImage(imagePath), Width = 16, Height = 16, Margin = new Thickness(0, 0, 4, 0) });
            }

            panel.Children.Add(new TextBlock { Text = text });
            Content = panel;
            // An editable combo box shows this text for the selected item.
            TextSearch.SetText(this, text);
        }
    }

    /// <summary>
    /// A number box with up and down buttons and a unit. Value is kept within Min..Max; as the
    /// limits are coerced values, a Value set before its limits is re-checked when they change.
    /// </summary>
    public class Spin : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(Spin),
            new FrameworkPropertyMetadata(0.0, (d, e) => ((Spin)d).showValue(), (d, v) => ((Spin)d).clamp((double)v)));
        public static readonly DependencyProperty MinProperty = DependencyProperty.Register("Min", typeof(double), typeof(Spin),
            new FrameworkPropertyMetadata(0.0, (d, e) => d.CoerceValue(ValueProperty)));
        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register("Max", typeof(double), typeof(Spin),
            new FrameworkPropertyMetadata(100.0, (d, e) => d.CoerceValue(ValueProperty)));

        private readonly System.Windows.Controls.TextBox textBox = new System.Windows.Controls.TextBox { MinWidth = 40, VerticalContentAlignment = VerticalAlignment.Center };
        private readonly TextBlock unitText = new TextBlock { Margin = new Thickness(2, 0, 2, 0), VerticalAlignment = VerticalAlignment.Center };

        public Spin()
        {
            RepeatButton up = new RepeatButton { Content = "\u25B4", Padding = new Thickness(2, 0, 2, 0), FontSize = 8 };
            RepeatButton down = new RepeatButton { Content = "\u25BE", Padding = new Thickness(2, 0, 2, 0), FontSize = 8 };
            up.Click += (sender, e) => Value += Increment;
            down.Click += (sender, e) => Value -= Increment;
            textBox.LostFocus += (sender, e) => readText();
            textBox.KeyDown += (sender, e) => { if (e.Key == Key.Enter) { readText(); } };

            StackPanel buttons = new StackPanel();
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Right);
            DockPanel.SetDock(unitText, Dock.Right);
            panel.Children.Add(buttons);
            panel.Children.Add(unitText);
            panel.Children.Add(textBox);
            Content = panel;
            showValue();
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public double Increment { get; set; } = 1.0;

        public string Unit
        {
            get { return unitText.Text; }
            set { unitText.Text = value; }
        }

        private object clamp(double value)
        {
            return Math.Max(Min, Math.Min(Max, value));
        }

        private void showValue()
        {
            textBox.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        private void readText()
        {
            double value;
            if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                Value = value;
            }

            showValue();
        }
    }

    /// <summary>
    /// A text box that, in numeric mode, takes only number characters (a minus only where Minimum
    /// is below 0) and keeps its number within Minimum..Maximum when the user leaves it.
    /// </summary>
    public class TextBox : System.Windows.Controls.TextBox
    {
        public bool IsNumeric { get; set; }
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100.0;

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (IsNumeric)
            {
                foreach (char c in e.Text)
                {
                    if (char.IsDigit(c) == false && (c != '-' || Minimum >= 0) && NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.IndexOf(c) < 0)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }

            base.OnPreviewTextInput(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);

            double value;
            if (IsNumeric && double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                double clamped = Math.Max(Minimum, Math.Min(Maximum, value));
                if (clamped != value)
                {
                    Text = clamped.ToString(CultureInfo.CurrentCulture);
                }
            }
        }
    }

    /// <summary>
    /// A slider that raises Click when the user finishes a move: a thumb drag, a click on the
    /// track or a key press. Value changes made from code raise no Click.
    /// </summary>
    public class Slider : System.Windows.Controls.Slider
    {
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Slider));

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Kept from the loaders' animationEnabled attribute; the thumb moves at once.
        /// </summary>
        public bool AnimationEnabled { get; set; }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Up || e.Key == Key.Down ||
                e.Key == Key.PageUp || e.Key == Key.PageDown || e.Key == Key.Home || e.Key == Key.End)
            {
                RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            }
        }
    }

    /// <summary>
    /// An on/off switch.
    /// </summary>
    public class ToggleSwitch : ToggleButton
    {
        public Orientation Orientation { get; set; }
    }

    /// <summary>
    /// A range (LowerValue..UpperValue) within Minimum..Maximum, set with two sliders: the upper
    /// one for the lower end, the lower one for the upper end. The ends snap to LargeChange and
    /// the lower end never passes the upper. Once loaded, ValueChanged is raised when either end
    /// moves; the moves made while XAML sets Minimum and Maximum raise nothing.
    /// </summary>
    public class RangeSlider : RangeBase
    {
        private readonly System.Windows.Controls.Slider lowerSlider = new System.Windows.Controls.Slider { IsSnapToTickEnabled = true };
        private readonly System.Windows.Controls.Slider upperSlider = new System.Windows.Controls.Slider { IsSnapToTickEnabled = true };
        private readonly StackPanel root = new StackPanel();

        public RangeSlider()
        {
            foreach (System.Windows.Controls.Slider slider in new[] { lowerSlider, upperSlider })
            {
                slider.SetBinding(RangeBase.MinimumProperty, new Binding("Minimum") { Source = this });
                slider.SetBinding(RangeBase.MaximumProperty, new Binding("Maximum") { Source = this });
                slider.SetBinding(System.Windows.Controls.Slider.TickFrequencyProperty, new Binding("LargeChange") { Source = this });
                slider.ValueChanged += slider_ValueChanged;
                root.Children.Add(slider);
            }

            AddVisualChild(root);
        }

        public double LowerValue
        {
            get { return lowerSlider.Value; }
            set { lowerSlider.Value = value; }
        }

        public double UpperValue
        {
            get { return upperSlider.Value; }
            set { upperSlider.Value = value; }
        }

        /// <summary>
        /// Selects the whole range: LowerValue = Minimum, UpperValue = Maximum.
        /// </summary>
        public void SelectAllRange()
        {
            UpperValue = Maximum;
            LowerValue = Minimum;
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The moved end pushes the other one along, so Lower <= Upper always holds.
            if (sender == lowerSlider && lowerSlider.Value > upperSlider.Value)
            {
                upperSlider.Value = lowerSlider.Value;
            }
            else if (sender == upperSlider && upperSlider.Value < lowerSlider.Value)
            {
                lowerSlider.Value = upperSlider.Value;
            }

            e.Handled = true;
            if (IsLoaded)
            {
                RaiseEvent(new RoutedPropertyChangedEventArgs<double>(e.OldValue, e.NewValue, ValueChangedEvent));
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return root;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            root.Measure(constraint);
            return root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
