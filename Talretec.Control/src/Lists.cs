/*
 * Holds the list and tab controls, which build their item templates, panels and group styles in
 * code rather than XAML. ListBox's item template binds each item's Content and Text, and reaches
 * its own size and visibility properties through FindAncestor bindings, so changing those
 * properties restyles shown items without rebuilding the template. A ListBox that is not
 * selectable clears its selection in a later dispatcher pass. FlexibleTabItem catches Click events
 * bubbling up from its buttons and reacts only to the button carrying its tag. ExtListBox applies
 * its ItemStyle to each ExtListBoxItem as that item's container is prepared.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using Talretec.Control.Utility;

namespace Talretec.Control
{
    /// <summary>
    /// How a ListBox shows the groups of its items (grouped by ListItem.GroupName).
    /// </summary>
    public enum GroupingStyle
    {
        /// <summary>
        /// Hidden makes AddGroupStyle return without grouping, and Foldable puts each group in an
        /// expander. Foldless and HeaderedItems both take the same branch, a bold header text.
        /// </summary>
        Hidden,
        Foldable,
        Foldless,
        HeaderedItems
    }

    /// <summary>
    /// An item of ListBox: a text and an image (shown as Content) in a named group.
    /// </summary>
    public class ListItem
    {
        private readonly string imagePath;
        /// <summary>
        /// Null until Content is first read.
        /// </summary>
        private Image content;

        public ListItem(string text, string imagePath, string groupName)
        {
            Text = text;
            this.imagePath = imagePath;
            GroupName = groupName;
        }

        public string Text { get; private set; }
        public string GroupName { get; private set; }

        /// <summary>
        /// The image of the item, loaded when it is first shown.
        /// </summary>
        public Image Content
        {
            get
            {
                if (content == null)
                {
                    // Built once per item, so every later read returns the same Image instance.
                    content = new Image { Source = ControlUtility.LoadImage(imagePath), Stretch = System.Windows.Media.Stretch.Uniform };
                }

                return content;
            }
        }
    }

    /// <summary>
    /// The frame's list: its items (ListItems, or any objects with Content and Text) show an image
    /// and a text of the given size. A list that is not selectable lets go of a selection once the
    /// selection has been handled, so the same item can be picked again.
    /// </summary>
    public class ListBox : System.Windows.Controls.ListBox
    {
        /// <summary>
        /// The item template reads these four through FindAncestor bindings, so a change reaches
        /// every shown item.
        /// </summary>
        public static readonly DependencyProperty ImageVisibilityProperty = DependencyProperty.Register("ImageVisibility", typeof(Visibility), typeof(ListBox), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty TextVisibilityProperty = DependencyProperty.Register("TextVisibility", typeof(Visibility), typeof(ListBox), new PropertyMetadata(Visibility.Visible));
        /// <summary>
        /// NaN means an automatic size, so by default the image presenter takes its content's size.
        /// </summary>
        public static readonly DependencyProperty ItemWidthProperty = DependencyProperty.Register("ItemWidth", typeof(double), typeof(ListBox), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty ItemHeightProperty = DependencyProperty.Register("ItemHeight", typeof(double), typeof(ListBox), new PropertyMetadata(double.NaN));

        /// <summary>
        /// True by default, so the constructor's template stacks the image above the text.
        /// </summary>
        private bool isImageList = true;
        private bool isSelectable = true;
        private bool isFlickable;
        private Orientation orientation = Orientation.Vertical;

        /// <summary>
        /// The list shows the given items (an empty list for null). ItemsSource may be replaced
        /// later.
        /// </summary>
        public ListBox(ObservableCollection<ListItem> items)
        {
            // Replacing null with an empty collection means GetItemsSource finds a
            // change-notifying source from the start.
            ItemsSource = items ?? new ObservableCollection<ListItem>();
            // The template is built here once, and again by each IsImageList set.
            updateItemTemplate();
        }

        /// <summary>
        /// An image list shows the image above the text; otherwise the text is beside the image.
        /// </summary>
        public bool IsImageList
        {
            get { return isImageList; }
            set { isImageList = value; updateItemTemplate(); }
        }

        public Visibility ImageVisibility
        {
            get { return (Visibility)GetValue(ImageVisibilityProperty); }
            set { SetValue(ImageVisibilityProperty, value); }
        }

        public Visibility TextVisibility
        {
            get { return (Visibility)GetValue(TextVisibilityProperty); }
            set { SetValue(TextVisibilityProperty, value); }
        }

        public double ItemWidth
        {
            get { return (double)GetValue(ItemWidthProperty); }
            set { SetValue(ItemWidthProperty, value); }
        }

        public double ItemHeight
        {
            get { return (double)GetValue(ItemHeightProperty); }
            set { SetValue(ItemHeightProperty, value); }
        }

        /// <summary>
        /// The direction in which the items line up.
        /// </summary>
        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                // Each set replaces the whole ItemsPanel with a VirtualizingStackPanel in the
                // given direction; before any set, the ListBox default panel is used.
                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(VirtualizingStackPanel));
                panel.SetValue(VirtualizingStackPanel.OrientationProperty, value);
                ItemsPanel = new ItemsPanelTemplate(panel);
            }
        }

        /// <summary>
        /// Whether the list pans when dragged by touch.
        /// </summary>
        public bool IsFlickable
        {
            get { return isFlickable; }
            set
            {
                isFlickable = value;
                // With None, touch drags do not scroll; with Both, a drag scrolls along either
                // axis.
                ScrollViewer.SetPanningMode(this, value ? PanningMode.Both : PanningMode.None);
            }
        }

        /// <summary>
        /// Groups the items by GroupName with the given style; Hidden shows no groups.
        /// </summary>
        public void AddGroupStyle(GroupingStyle style)
        {
            // Every call with another style appends a GroupStyle and a GroupName description, so a
            // second call adds a second level of grouping.
            if (style == GroupingStyle.Hidden)
            {
                return;
            }

            GroupStyle groupStyle = new GroupStyle();
            if (style == GroupingStyle.Foldable)
            {
                FrameworkElementFactory expander = new FrameworkElementFactory(typeof(Expander));
                // Name here is the group's name, which is the items' shared GroupName value.
                expander.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Name"));
                expander.SetValue(Expander.IsExpandedProperty, true);
                // The ItemsPresenter is what shows the group's items inside the expander; without
                // it, only the header would appear.
                expander.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
                Style containerStyle = new Style(typeof(GroupItem));
                containerStyle.Setters.Add(new Setter(System.Windows.Controls.Control.TemplateProperty, new ControlTemplate(typeof(GroupItem)) { VisualTree = expander }));
                groupStyle.ContainerStyle = containerStyle;
            }
            else
            {
                FrameworkElementFactory header = new FrameworkElementFactory(typeof(TextBlock));
                header.SetBinding(TextBlock.TextProperty, new Binding("Name"));
                header.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
                groupStyle.HeaderTemplate = new DataTemplate { VisualTree = header };
            }

            GroupStyle.Add(groupStyle);
            Items.GroupDescriptions.Add(new PropertyGroupDescription("GroupName"));
        }

        public void SetSelectable(bool isSelectable)
        {
            // Read only by OnSelectionChanged, so turning it off leaves an existing selection in
            // place until the selection next changes.
            this.isSelectable = isSelectable;
        }

        /// <summary>
        /// The collection whose changes the frame watches: ItemsSource, or Items when the source
        /// raises no change notices. Never null.
        /// </summary>
        public INotifyCollectionChanged GetItemsSource()
        {
            // An ObservableCollection source is returned as it is; a source without change
            // notices, such as a List, or a null ItemsSource, yields Items instead.
            return (ItemsSource as INotifyCollectionChanged) ?? Items;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // The null check keeps the SelectionChanged raised by UnselectAll itself from
            // scheduling another clear.
            if (isSelectable == false && SelectedItem != null)
            {
                // Deferring the clear lets other SelectionChanged handlers see the picked item
                // first; the clear then raises a change with no selected item, which does nothing
                // here.
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(UnselectAll));
            }
        }

        private void updateItemTemplate()
        {
            // Level 1 finds the nearest enclosing ListBox of this type, the one that owns the
            // item's container.
            RelativeSource list = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(ListBox), 1);

            FrameworkElementFactory image = new FrameworkElementFactory(typeof(ContentPresenter));
            // Binds the item's Content property, which for a ListItem is its lazily built Image;
            // other items need a Content property of their own.
            image.SetBinding(ContentPresenter.ContentProperty, new Binding("Content"));
            image.SetBinding(FrameworkElement.WidthProperty, new Binding("ItemWidth") { RelativeSource = list });
            image.SetBinding(FrameworkElement.HeightProperty, new Binding("ItemHeight") { RelativeSource = list });
            image.SetBinding(UIElement.VisibilityProperty, new Binding("ImageVisibility") { RelativeSource = list });
            FrameworkElementFactory text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Text"));
            text.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            text.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            text.SetBinding(UIElement.VisibilityProperty, new Binding("TextVisibility") { RelativeSource = list });

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            // For example, with IsImageList true the panel is vertical and the text sits under the
            // image; with it false, the text sits to the right.
            panel.SetValue(StackPanel.OrientationProperty, isImageList ? Orientation.Vertical : Orientation.Horizontal);
            panel.AppendChild(image);
            panel.AppendChild(text);
            // Assigning a new ItemTemplate regenerates the items already shown.
            ItemTemplate = new DataTemplate { VisualTree = panel };
        }
    }

    /// <summary>
    /// A list whose items all have the size given by SetItemSize.
    /// </summary>
    public class VirtualizingListBox : System.Windows.Controls.ListBox
    {
        public VirtualizingListBox()
        {
            // Turns virtualization on explicitly for this list.
            VirtualizingStackPanel.SetIsVirtualizing(this, true);
        }

        /// <summary>
        /// Each call replaces the whole container style. A dimension that is not positive stays
        /// unset: Size(120, 0) sets only Width 120, and Size.Empty sets neither.
        /// </summary>
        public void SetItemSize(Size size)
        {
            Style style = new Style(typeof(ListBoxItem));
            if (size.Width > 0)
            {
                style.Setters.Add(new Setter(FrameworkElement.WidthProperty, size.Width));
            }

            if (size.Height > 0)
            {
                style.Setters.Add(new Setter(FrameworkElement.HeightProperty, size.Height));
            }

            ItemContainerStyle = style;
        }
    }

    public class FlexibleTab : TabControl
    {
    }

    /// <summary>
    /// A tab whose header carries a close button while IsCloseable; the button removes the tab
    /// from its tab control.
    /// </summary>
    public class FlexibleTabItem : TabItem
    {
        /// <summary>
        /// The tag tells the close button apart from any other button in the tab's header or
        /// content that raises Click.
        /// </summary>
        private const string closeButtonTag = "FlexibleTabItem.Close";
        private bool isCloseable;

        public FlexibleTabItem()
        {
            // Added on the tab item, this handler sees Click events bubbling up from every button
            // inside the tab, not only the close button.
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(closeButton_Click));
        }

        public bool IsCloseable
        {
            get { return isCloseable; }
            set
            {
                isCloseable = value;
                if (value == false)
                {
                    // Clearing the template drops the close button, and the header returns to
                    // default presentation.
                    HeaderTemplate = null;
                    return;
                }

                FrameworkElementFactory close = new FrameworkElementFactory(typeof(Button));
                close.SetValue(ContentControl.ContentProperty, "\u00D7");
                close.SetValue(FrameworkElement.TagProperty, closeButtonTag);
                close.SetValue(FrameworkElement.MarginProperty, new Thickness(6, 0, 0, 0));
                close.SetValue(System.Windows.Controls.Control.PaddingProperty, new Thickness(2, 0, 2, 0));
                // The button is the first child and is docked right; the header presenter, added
                // last, fills the rest of the panel to its left.
                close.SetValue(DockPanel.DockProperty, Dock.Right);
                FrameworkElementFactory header = new FrameworkElementFactory(typeof(ContentPresenter));
                // A path-less Binding hands the Header value itself to the presenter.
                header.SetBinding(ContentPresenter.ContentProperty, new Binding());
                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(DockPanel));
                panel.AppendChild(close);
                panel.AppendChild(header);
                HeaderTemplate = new DataTemplate { VisualTree = panel };
            }
        }

        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement source = e.OriginalSource as FrameworkElement;
            // Null when the tab is not a container of a TabControl; the click is then left
            // unhandled and nothing is removed.
            TabControl tabControl = ItemsControl.ItemsControlFromItemContainer(this) as TabControl;
            if (source != null && closeButtonTag.Equals(source.Tag) && tabControl != null)
            {
                tabControl.Items.Remove(this);
                // Marking the click handled stops it from bubbling to ancestors.
                e.Handled = true;
            }
        }
    }

    /// <summary>
    /// A list of key/value items (ExtListBoxItem) drawn in one of four styles.
    /// </summary>
    public class ExtListBox : System.Windows.Controls.ListBox
    {
        public enum ItemStyles
        {
            Text,
            Underline,
            Toggle,
            KeyValuePair
        }

        private Orientation orientation = Orientation.Vertical;

        /// <summary>
        /// Read only when a container is prepared, so a later change does not restyle items already
        /// shown.
        /// </summary>
        public ItemStyles ItemStyle { get; set; }

        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                // A plain StackPanel, so unlike ListBox's panel this one does not virtualize.
                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
                panel.SetValue(StackPanel.OrientationProperty, value);
                ItemsPanel = new ItemsPanelTemplate(panel);
            }
        }

        /// <summary>
        /// The keys of the selected items, in selection order.
        /// </summary>
        public List<string> SelectedKeys
        {
            get
            {
                List<string> keys = new List<string>();
                // Selected items that are not ExtListBoxItems are skipped, so the list can be
                // shorter than SelectedItems.
                foreach (object item in SelectedItems)
                {
                    ExtListBoxItem extItem = item as ExtListBoxItem;
                    if (extItem != null)
                    {
                        keys.Add(extItem.Key);
                    }
                }

                return keys;
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // An ExtListBoxItem added to Items is its own container, so the cast below succeeds;
            // other items get a generated ListBoxItem and keep the default look.
            base.PrepareContainerForItemOverride(element, item);
            ExtListBoxItem extItem = element as ExtListBoxItem;
            if (extItem != null)
            {
                extItem.ApplyStyle(ItemStyle);
            }
        }
    }

    /// <summary>
    /// An item of ExtListBox: Key identifies it, Value is the text shown (the KeyValuePair style
    /// shows both).
    /// </summary>
    public class ExtListBoxItem : ListBoxItem
    {
        public ExtListBoxItem(string key, string value)
        {
            Key = key;
            Value = value;
            // This matches the Text style's look, so an item that is never prepared still shows
            // its value.
            Content = new TextBlock { Text = value };
        }

        public string Key { get; private set; }
        public string Value { get; private set; }

        internal void ApplyStyle(ExtListBox.ItemStyles style)
        {
            switch (style)
            {
                case ExtListBox.ItemStyles.Underline:
                    Content = new TextBlock { Text = Value, TextDecorations = TextDecorations.Underline };
                    break;
                case ExtListBox.ItemStyles.Toggle:
                    // Because the toggle is not hit-testable, clicks reach the ListBoxItem and
                    // select it; the toggle only mirrors IsSelected through the one-way binding.
                    ToggleButton toggle = new ToggleButton { Content = Value, IsHitTestVisible = false, Focusable = false };
                    toggle.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Source = this, Mode = BindingMode.OneWay });
                    Content = toggle;
                    break;
                case ExtListBox.ItemStyles.KeyValuePair:
                    DockPanel row = new DockPanel();
                    // The minimum width lines values up in a column when the keys are shorter than
                    // it.
                    TextBlock key = new TextBlock { Text = Key, MinWidth = 100, Margin = new Thickness(0, 0, 8, 0), FontWeight = FontWeights.Bold };
                    DockPanel.SetDock(key, Dock.Left);
                    row.Children.Add(key);
                    row.Children.Add(new TextBlock { Text = Value, TextWrapping = TextWrapping.Wrap });
                    Content = row;
                    break;
                default:
                    // The Text style lands here too, and so does any value not listed above.
                    Content = new TextBlock { Text = Value };
                    break;
            }
        }
    }
}
