using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Talretec.Control
{
    /// <summary>
    /// A list of photo thumbnails. Its items are PhotoListBoxItems, or other data objects with a
    /// Content image and a LabelHeight, each shown in a container of the list. It sorts (Sort),
    /// filters PhotoListBoxItems by tags and by the date taken (FilteringTags, FilteringStartDate,
    /// FilteringEndDate) and sizes every item alike (ItemWidth, ItemHeight, ItemMargin).
    /// </summary>
    public class PhotoListBox : System.Windows.Controls.ListBox
    {
        public enum ItemStyles
        {
            Simple,
            Border,
            Check
        }

        public enum SortType
        {
            ByDateDesc,
            ByNameAsc,
            ByIndex
        }

        private readonly ObservableCollection<string> filteringTags = new ObservableCollection<string>();
        private DateTime filteringStartDate = DateTime.MinValue;
        private DateTime filteringEndDate = DateTime.MaxValue;
        private Orientation orientation;
        private bool isOrientationGiven;

        public PhotoListBox()
        {
            // Unless sizes are given, the items get one thumbnail size, with room for the album
            // list's label (140 down, 60 high).
            ItemWidth = 200;
            ItemHeight = 200;
            ItemMargin = new Thickness(0, 5, 0, 5);
            IsEnableToggle = true;
            Orientation = Orientation.Vertical;
            isOrientationGiven = false;
            filteringTags.CollectionChanged += (sender, e) => refilter();
            Loaded += (sender, e) => runAcrossAppBar();
        }

        public ItemStyles ItemStyle { get; set; }

        /// <summary>
        /// Whether the list scrolls to an item added to it.
        /// </summary>
        public bool AutoScroll { get; set; }

        /// <summary>
        /// Whether a click on the selected item of a single-selection list unselects it.
        /// </summary>
        public bool IsEnableToggle { get; set; }

        /// <summary>
        /// Whether the items show a button that removes them from the list.
        /// </summary>
        public bool IsRemovableItem { get; set; }

        public double ItemWidth { get; set; }
        public double ItemHeight { get; set; }
        public Thickness ItemMargin { get; set; }

        /// <summary>
        /// The direction the list grows in: Vertical fills rows and scrolls down, Horizontal fills
        /// columns and scrolls sideways.
        /// </summary>
        public Orientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
                isOrientationGiven = true;
                FrameworkElementFactory panel = new FrameworkElementFactory(typeof(WrapPanel));
                panel.SetValue(WrapPanel.OrientationProperty, value == Orientation.Vertical ? Orientation.Horizontal : Orientation.Vertical);
                ItemsPanel = new ItemsPanelTemplate(panel);
                ScrollViewer.SetHorizontalScrollBarVisibility(this, value == Orientation.Vertical ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto);
                ScrollViewer.SetVerticalScrollBarVisibility(this, value == Orientation.Vertical ? ScrollBarVisibility.Auto : ScrollBarVisibility.Disabled);
            }
        }

        /// <summary>
        /// Only items having one of these tags show; all show while it is empty.
        /// </summary>
        public ICollection<string> FilteringTags
        {
            get { return filteringTags; }
        }

        /// <summary>
        /// Only items taken on or after this day show.
        /// </summary>
        public DateTime FilteringStartDate
        {
            get { return filteringStartDate; }
            set { filteringStartDate = value; refilter(); }
        }

        /// <summary>
        /// Only items taken on or before this day show.
        /// </summary>
        public DateTime FilteringEndDate
        {
            get { return filteringEndDate; }
            set { filteringEndDate = value; refilter(); }
        }

        /// <summary>
        /// Orders the items: newest taken first, by name, or by index.
        /// </summary>
        public void Sort(SortType type)
        {
            Items.SortDescriptions.Clear();
            switch (type)
            {
                case SortType.ByDateDesc:
                    Items.SortDescriptions.Add(new SortDescription("DateImageTaken", ListSortDirection.Descending));
                    break;
                case SortType.ByNameAsc:
                    Items.SortDescriptions.Add(new SortDescription("ItemName", ListSortDirection.Ascending));
                    break;
                case SortType.ByIndex:
                    Items.SortDescriptions.Add(new SortDescription("Index", ListSortDirection.Ascending));
                    break;
            }
        }

        /// <summary>
        /// The item with the id, or null.
        /// </summary>
        public PhotoListBoxItem GetItem(string id)
        {
            return Items.OfType<PhotoListBoxItem>().FirstOrDefault(item => item.Id == id);
        }

        public void ScrollToIndex(int index)
        {
            if (index >= 0 && index < Items.Count)
            {
                ScrollIntoView(Items[index]);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PhotoListBoxContainer();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is PhotoListBoxContainer;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            PhotoListBoxContainer container = (PhotoListBoxContainer)element;
            container.Width = ItemWidth;
            container.Height = ItemHeight;
            container.Margin = ItemMargin;
            container.ApplyStyle(ItemStyle, IsRemovableItem);

            // The item brings its own image and label height; a PhotoListBoxItem also its label.
            container.SetBinding(ContentControl.ContentProperty, new Binding("Content") { Source = item });
            container.SetBinding(PhotoListBoxContainer.LabelHeightProperty, new Binding("LabelHeight") { Source = item });
            if (item is PhotoListBoxItem)
            {
                container.SetBinding(PhotoListBoxContainer.LabelProperty, new Binding("Label") { Source = item });
                container.SetBinding(PhotoListBoxContainer.LabelMarginProperty, new Binding("LabelMargin") { Source = item });
            }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (AutoScroll && e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add && e.NewItems != null && e.NewItems.Count > 0)
            {
                ScrollIntoView(e.NewItems[e.NewItems.Count - 1]);
            }
        }

        /// <summary>
        /// Where no orientation is given, a list in an app bar along the top or bottom runs across.
        /// </summary>
        private void runAcrossAppBar()
        {
            if (isOrientationGiven)
            {
                return;
            }

            DependencyObject node = this;
            while (node != null && (node is AppBar) == false)
            {
                node = VisualTreeHelper.GetParent(node);
            }

            AppBar bar = node as AppBar;
            if (bar != null && (bar.DockType == Dock.Top || bar.DockType == Dock.Bottom))
            {
                Orientation = Orientation.Horizontal;
            }
        }

        private void refilter()
        {
            bool isFiltering = filteringTags.Count > 0 || filteringStartDate != DateTime.MinValue || filteringEndDate != DateTime.MaxValue;
            Items.Filter = isFiltering ? new Predicate<object>(passes) : null;
        }

        private bool passes(object item)
        {
            PhotoListBoxItem photo = item as PhotoListBoxItem;
            if (photo == null)
            {
                return true;
            }

            if (photo.DateImageTaken.Date < filteringStartDate.Date || photo.DateImageTaken.Date > filteringEndDate.Date)
            {
                return false;
            }

            return filteringTags.Count == 0 || (photo.Tags != null && photo.Tags.Any(tag => filteringTags.Contains(tag)));
        }
    }

    /// <summary>
    /// A photo of a PhotoListBox: its image (Content), an optional label shown over it, and what
    /// the list sorts and filters by. It is plain data, so a program may build items on a worker
    /// thread as long as the image itself is made on the UI thread; the list shows each item in a
    /// container of its own.
    /// </summary>
    public class PhotoListBoxItem : INotifyPropertyChanged
    {
        private object content;
        private string label;
        private double labelHeight;
        private Thickness labelMargin;

        public PhotoListBoxItem(string id, Image image)
        {
            Id = id;
            content = image;
            Tags = new List<string>();
        }

        public PhotoListBoxItem(string id, Image image, string label, double labelHeight)
            : this(id, image)
        {
            this.label = label;
            this.labelHeight = labelHeight;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }
        public string Path { get; set; }
        public string ItemName { get; set; }
        public DateTime DateImageTaken { get; set; }
        public List<string> Tags { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// The image shown; a new one replaces the old in the list.
        /// </summary>
        public object Content
        {
            get { return content; }
            set { content = value; notify("Content"); }
        }

        public string Label
        {
            get { return label; }
            set { label = value; notify("Label"); }
        }

        /// <summary>
        /// The height of the label; no label shows while it is 0.
        /// </summary>
        public double LabelHeight
        {
            get { return labelHeight; }
            set { labelHeight = value; notify("LabelHeight"); }
        }

        /// <summary>
        /// The label's place over the image, e.g. a top margin puts it lower.
        /// </summary>
        public Thickness LabelMargin
        {
            get { return labelMargin; }
            set { labelMargin = value; notify("LabelMargin"); }
        }

        /// <summary>
        /// The width the image is shown at, the size to decode its thumbnail for; 0 while it is
        /// not shown. Read it on the UI thread.
        /// </summary>
        public double ContentWidth
        {
            get
            {
                FrameworkElement element = content as FrameworkElement;
                return element != null ? element.ActualWidth : 0;
            }
        }

        private void notify(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The container a PhotoListBox shows an item in: the item's image with, over it, an optional
    /// label, a check mark (Check style) and a remove button (removable items).
    /// </summary>
    internal sealed class PhotoListBoxContainer : ListBoxItem
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(PhotoListBoxContainer));
        public static readonly DependencyProperty LabelHeightProperty = DependencyProperty.Register("LabelHeight", typeof(double), typeof(PhotoListBoxContainer), new PropertyMetadata(0.0));
        public static readonly DependencyProperty LabelMarginProperty = DependencyProperty.Register("LabelMargin", typeof(Thickness), typeof(PhotoListBoxContainer));

        private const string removeButtonTag = "PhotoListBoxItem.Remove";

        public PhotoListBoxContainer()
        {
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
            VerticalContentAlignment = VerticalAlignment.Stretch;
            AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(removeButton_Click));
        }

        /// <summary>
        /// Draws the item in its list's style: a frame for Border, a check mark for Check, and a
        /// remove button when the list's items are removable.
        /// </summary>
        internal void ApplyStyle(PhotoListBox.ItemStyles style, bool isRemovable)
        {
            if (style == PhotoListBox.ItemStyles.Border)
            {
                BorderBrush = SystemColors.ControlDarkBrush;
                BorderThickness = new Thickness(1);
            }

            RelativeSource owner = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(PhotoListBoxContainer), 1);
            FrameworkElementFactory image = new FrameworkElementFactory(typeof(ContentPresenter));
            image.SetBinding(ContentPresenter.ContentProperty, new Binding());
            FrameworkElementFactory label = new FrameworkElementFactory(typeof(TextBlock));
            label.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(LabelProperty), RelativeSource = owner });
            label.SetBinding(FrameworkElement.HeightProperty, new Binding { Path = new PropertyPath(LabelHeightProperty), RelativeSource = owner });
            label.SetBinding(FrameworkElement.MarginProperty, new Binding { Path = new PropertyPath(LabelMarginProperty), RelativeSource = owner });
            label.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top);
            label.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Center);
            label.SetValue(TextBlock.TextWrappingProperty, TextWrapping.Wrap);

            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(image);
            grid.AppendChild(label);
            if (style == PhotoListBox.ItemStyles.Check)
            {
                FrameworkElementFactory check = new FrameworkElementFactory(typeof(CheckBox));
                check.SetBinding(ToggleButton.IsCheckedProperty, new Binding { Path = new PropertyPath(IsSelectedProperty), RelativeSource = owner, Mode = BindingMode.OneWay });
                check.SetValue(UIElement.IsHitTestVisibleProperty, false);
                check.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Left);
                check.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top);
                grid.AppendChild(check);
            }

            if (isRemovable)
            {
                FrameworkElementFactory remove = new FrameworkElementFactory(typeof(Button));
                remove.SetValue(ContentControl.ContentProperty, "\u00D7");
                remove.SetValue(FrameworkElement.TagProperty, removeButtonTag);
                remove.SetValue(System.Windows.Controls.Control.PaddingProperty, new Thickness(3, 0, 3, 0));
                remove.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
                remove.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Top);
                grid.AppendChild(remove);
            }

            ContentTemplate = new DataTemplate { VisualTree = grid };
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            PhotoListBox list = ItemsControl.ItemsControlFromItemContainer(this) as PhotoListBox;
            if (list != null && list.IsEnableToggle && list.SelectionMode == SelectionMode.Single && IsSelected)
            {
                IsSelected = false;
                e.Handled = true;
                return;
            }

            base.OnMouseLeftButtonDown(e);
        }

        private void removeButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement source = e.OriginalSource as FrameworkElement;
            PhotoListBox list = ItemsControl.ItemsControlFromItemContainer(this) as PhotoListBox;
            if (source != null && removeButtonTag.Equals(source.Tag) && list != null)
            {
                // The program decides how an item goes: the badge raises Delete with the item, and
                // PictureStyler's main window binds that command to closing the picture.
                ApplicationCommands.Delete.Execute(list.ItemContainerGenerator.ItemFromContainer(this), this);
                e.Handled = true;
            }
        }
    }
}
