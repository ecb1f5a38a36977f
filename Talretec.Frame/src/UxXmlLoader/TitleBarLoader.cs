/*
 * Builds a title bar and the grid that lays out its contents. TitleBarLoader stores source, dock
 * and title and loads any referenced markup file into itself. Its Create adds each UIElement made
 * by its child loaders to the TitleBar's Items. TitleBarGridLoader relies on GridLoader's
 * inherited fields (rowCount, colCount, backgroundSource, colInfos, rowInfos) but lays out its
 * children itself: it adds blank rows and columns, lets ColInfo and RowInfo children size them,
 * and places every other child in its cell with span, margin, alignment and sizes taken from
 * matching infos. LoaderList is walked once, so an info loader affects only the children that come
 * after it.
 */
using System;
using System.Xml;
using Talretec.Frame.Utility;
using System.Windows.Controls;
using System.Windows;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class TitleBarLoader : UxXmlControlLoader
    {
        /// <summary>
        /// Relative path of a markup file under the theme's UX XML directory; Create also passes it
        /// to CreateTitleBar.
        /// </summary>
        string source;
        string dock;
        string title;

        /// <summary>
        /// Returns the dock text from markup, or null when absent; TitleBarLoader does not use it
        /// itself.
        /// </summary>
        public string Dock
        {
            get { return dock; }
        }

        public TitleBarLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                // Loads the referenced file with this loader as its target. The path is a plain
                // concatenation with the theme directory.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }
            else if (attribute.Name == "dock")
            {
                dock = attribute.Value;
            }
            else if (attribute.Name == "title")
            {
                title = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }

        /// <summary>
        /// Every UIElement from the child loaders goes into the TitleBar's Items in LoaderList
        /// order; other results are dropped.
        /// </summary>
        public override object Create()
        {
            Element = LoaderUtil.CreateTitleBar(source, backgroundSource, title);

            // The loop below relies on CreateTitleBar having returned a TitleBar.
            Talretec.Control.TitleBar titlebar = Element as Talretec.Control.TitleBar;

            System.Windows.UIElement element;

            foreach (ControlLoader loader in this.LoaderList)
            {
                element = loader.Create() as System.Windows.UIElement;
                if (element != null)
                    titlebar.Items.Add(element);
            }

            return base.Create();
        }
    }

    /// <summary>
    /// Grid loader variant for title bars. Attribute handling is left entirely to GridLoader.
    /// </summary>
    public sealed class TitleBarGridLoader : GridLoader
    {
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            return base.LoadAttribute(attribute);
        }

        /// <summary>
        /// Order matters here. Rows and columns are created first, then LoaderList is walked once.
        /// Column and row infos are recorded when they are met and size their track at once; each
        /// later control is placed and may widen its track from the infos recorded so far.
        /// </summary>
        public override object Create()
        {
            Element = LoaderUtil.CreateGrid(backgroundSource);

            Grid grid = Element as Grid;

            // Counts are parsed with Int32.Parse, so count text that is not a number throws before
            // any child is created.
            int rowCount = Int32.Parse(this.rowCount);
            int colCount = Int32.Parse(this.colCount);

            // New definitions default to 1* star sizing, so tracks share the space equally until
            // infos change them.
            for (int i = 0; i < rowCount; i++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
            }

            for (int i = 0; i < colCount; i++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            }

            foreach (ControlLoader loader in this.LoaderList)
            {
               
                // Every child loader is created, info loaders included, but info results are never
                // added to the grid.
                object loaderObject = loader.Create();


                // Image buttons are adjusted before placement: one without text gets its text
                // hidden, and one without an image gets its image hidden.
                if (loaderObject is Talretec.Control.ImageButton)
                {
                    if (((Talretec.Control.ImageButton)loaderObject).Text == null ||
                        ((Talretec.Control.ImageButton)loaderObject).Text == "")
                    {
                        ((Talretec.Control.ImageButton)loaderObject).TextVisibility = System.Windows.Visibility.Hidden;
                    }

                    if (((Talretec.Control.ImageButton)loaderObject).ImageSource == null ||
                        ((Talretec.Control.ImageButton)loaderObject).ImageSource == null)
                    {
                        ((Talretec.Control.ImageButton)loaderObject).ImageVisibility = System.Windows.Visibility.Hidden;
                    }

                }

                // A column info counts only when Col names an existing column; otherwise it is
                // neither stored nor applied. Example: with colCount 3, Col "3" is ignored, since
                // indexes run 0 to 2.
                if (loader is ColInfoLoader)
                {
                    if (((ColInfoLoader)loader).Col != null &&
                        ((ColInfoLoader)loader).Col != "")
                    {
                        int col = Int32.Parse(((ColInfoLoader)loader).Col);
                        if (grid.ColumnDefinitions.Count > col)
                        {
                            this.colInfos.Add(loader as ColInfoLoader);

                            // Width mapping: empty or "auto" gives star sizing, a share of the
                            // leftover space; "fit" gives WPF Auto, sized to content; a number
                            // gives a fixed pixel width parsed with the current culture. Note that
                            // "auto" in this markup means star, not WPF Auto.
                            if (((ColInfoLoader)loader).Width == "" ||
                                ((ColInfoLoader)loader).Width == "auto")
                            {

                                grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("*");
                            }
                            else if (((ColInfoLoader)loader).Width == "fit")
                            {

                                grid.ColumnDefinitions[col].Width = (GridLength)new GridLengthConverter().ConvertFromString("auto");
                            }
                            else if (((ColInfoLoader)loader).Width != null &&
                                ((ColInfoLoader)loader).Width != "")
                            {
                                grid.ColumnDefinitions[col].Width = new GridLength(Double.Parse(((ColInfoLoader)loader).Width));
                            }
                        }
                    }
                }
                else if (loader is RowInfoLoader)
                {
                    // Rows follow the same rules as columns, using Row and Height.
                    if (((RowInfoLoader)loader).Row != null &&
                        ((RowInfoLoader)loader).Row != "")
                    {
                        int row = Int32.Parse(((RowInfoLoader)loader).Row);
                        if (grid.RowDefinitions.Count > row)
                        {
                            this.rowInfos.Add(loader as RowInfoLoader);

                            if (((RowInfoLoader)loader).Height == "" ||
                                ((RowInfoLoader)loader).Height == "auto")
                            {

                                grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("*");

                            }
                            else if (((RowInfoLoader)loader).Height == "fit")
                            {

                                grid.RowDefinitions[row].Height = (GridLength)new GridLengthConverter().ConvertFromString("auto");

                            }
                            else if (((RowInfoLoader)loader).Height != null &&
                                ((RowInfoLoader)loader).Height != "")
                            {
                                grid.RowDefinitions[row].Height = new GridLength(Double.Parse(((RowInfoLoader)loader).Height));
                            }
                        }
                    }
                }
                else
                {
                    
                    // Any other child is added to the grid before its position is checked. One
                    // without a valid Row and Col still appears, in cell 0,0.
                    grid.Children.Add(loaderObject as UIElement);

                    UxXmlControlLoader cloader = loader as UxXmlControlLoader;

                    // Placement needs both Row and Col, each naming an existing track; otherwise
                    // row and column stay at their defaults and no info is applied.
                    if (cloader.Col != null && cloader.Col != "" &&
                         cloader.Row != null && cloader.Row != "")
                    {
                        int col = Int32.Parse(cloader.Col);
                        int row = Int32.Parse(cloader.Row);
                        if (grid.ColumnDefinitions.Count > col &&
                            grid.RowDefinitions.Count > row)
                        {
                            Grid.SetRow((UIElement)loaderObject, row);
                            Grid.SetColumn((UIElement)loaderObject, col);

                            // Searches the column infos recorded so far for this column. An info
                            // without Row applies to every row of that column; one with Row
                            // applies only to that cell.
                            foreach (ColInfoLoader colloader in this.colInfos)
                            {
                                if (colloader.Col != null && colloader.Col != "" &&
                                    Int32.Parse(colloader.Col) == col)
                                {
                                    if (colloader.Row == null || colloader.Row == "" ||
                                        Int32.Parse(colloader.Row) == row)
                                    {
                                        // A ColSpan of 1 or less leaves the default single column.
                                        if (colloader.ColSpan != null && colloader.ColSpan != "")
                                        {
                                            int colSpan = Int32.Parse(colloader.ColSpan);

                                            if (colSpan > 1)
                                            {
                                                Grid.SetColumnSpan((UIElement)loaderObject, colSpan);
                                            }
                                        }

                                        ThicknessConverter thicknessConverter = new ThicknessConverter();

                                        // The buffer starts at zero and becomes the info's Margin
                                        // when one is given; it is then added to the column width
                                        // below.
                                        Thickness bufferThickness = (Thickness)thicknessConverter.ConvertFromString("0");

                                        if (colloader.Margin != null && colloader.Margin != "")
                                        {
                                            bufferThickness = (Thickness)thicknessConverter.ConvertFromString(colloader.Margin);
                                            ((FrameworkElement)loaderObject).Margin = bufferThickness;
                                        }

                                        ((FrameworkElement)loaderObject).VerticalAlignment = cloader.VertAlign;
                                        ((FrameworkElement)loaderObject).HorizontalAlignment = cloader.HorizAlign;

                                        // Width나 Height는 Margin을 더해줘야 설정과 일치하게 된다.
                                        if (cloader.Width != null && cloader.Width != "")
                                        {

                                            // A width set on the control takes priority. The
                                            // element gets that width, and the column grows to
                                            // width plus left and right margin if its current
                                            // value is smaller. Example: width 80, margin "5",
                                            // column at 1* (value 1): 1 < 80, so the column
                                            // becomes a fixed 90.
                                            double width = Double.Parse(cloader.Width);
                                            ((FrameworkElement)loaderObject).Width = width;

                                            GridLength gridLength = grid.ColumnDefinitions[col].Width;
                                            if (gridLength.Value < width)
                                            {
                                                grid.ColumnDefinitions[col].Width = new GridLength(width + bufferThickness.Left+bufferThickness.Right);
                                            }
                                        }
                                        else if (colloader.Width == "" ||
                                                    colloader.Width == "auto")
                                        {

                                            // Without a control width, the column info's own Width
                                            // is applied again, with the same mapping as above.
                                            grid.ColumnDefinitions[col].Width
                                                    = (GridLength)new GridLengthConverter().ConvertFromString("*");

                                        }
                                        else if (colloader.Width == "fit")
                                        {

                                            grid.ColumnDefinitions[col].Width
                                                    = (GridLength)new GridLengthConverter().ConvertFromString("auto");

                                        }
                                        else if (colloader.Width != null &&
                                            colloader.Width != "")
                                        {
                                            // A numeric info width only ever enlarges the column,
                                            // adding this cell's horizontal margin.
                                            double width = Double.Parse(colloader.Width);
                                            GridLength gridLength = grid.ColumnDefinitions[col].Width;

                                            if (gridLength.Value < width)
                                            {
                                                grid.ColumnDefinitions[col].Width = new GridLength(width + bufferThickness.Left + bufferThickness.Right);
                                            }
                                        }
                                    }
                                }
                            }

                            // Row infos are matched by Row alone, with no per-column filter as
                            // there is for column infos.
                            foreach (RowInfoLoader rloader in this.rowInfos)
                            {
                                if (rloader.Row != null && rloader.Row != "" &&
                                     Int32.Parse(rloader.Row) == row)
                                {
                                    ThicknessConverter thicknessConverter = new ThicknessConverter();

                                    Thickness bufferThickness = (Thickness)thicknessConverter.ConvertFromString("0");

                                    // The vertical buffer is the element's current Margin, which a
                                    // matching column info may have just set.
                                    if (((FrameworkElement)loaderObject).Margin != null)
                                    {
                                        bufferThickness = ((FrameworkElement)loaderObject).Margin;
                                    }

                                    if (cloader.Height != null && cloader.Height != "")
                                    {

                                        // Mirrors the width rule: the element gets the control
                                        // height, and the row grows to height plus top and bottom
                                        // margin when it is smaller. Example: height 30, margin
                                        // "2,4": top and bottom are 4 each, so the row becomes 38.
                                        double height = Double.Parse(cloader.Height);
                                        ((FrameworkElement)loaderObject).Height = height;
                                        GridLength gridLength = grid.RowDefinitions[row].Height;
                                        if (gridLength.Value < height)
                                        {
                                            grid.RowDefinitions[row].Height = new GridLength(height + bufferThickness.Top + bufferThickness.Bottom);
                                        }
                                    }
                                    else if (rloader.Height == "" ||
                                                    rloader.Height == "auto")
                                    {

                                        // Without a control height, the row info's Height is
                                        // applied again: empty or "auto" as star, "fit" as Auto.
                                        grid.RowDefinitions[row].Height
                                                = (GridLength)new GridLengthConverter().ConvertFromString("*");

                                    }
                                    else if (rloader.Height == "fit")
                                    {

                                        grid.RowDefinitions[row].Height
                                                = (GridLength)new GridLengthConverter().ConvertFromString("auto");

                                    }
                                    else if (rloader.Height != null &&
                                        rloader.Height != "")
                                    {
                                        // A numeric info height only enlarges the row, adding the
                                        // vertical margin.
                                        double height = Double.Parse(rloader.Height);
                                        if (grid.RowDefinitions[row].Height.Value < height)
                                        {
                                            grid.RowDefinitions[row].Height = new GridLength(height + bufferThickness.Top + bufferThickness.Bottom);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return base.Create();
        }
    }
}
