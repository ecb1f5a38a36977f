/*
 * Builds a list control from markup and the items made by its child loaders. Attributes are kept
 * as raw strings, and the public properties turn them into booleans, Visibility, Orientation and
 * GroupingStyle values, falling back to a default for unknown text. Create first collects the
 * child results as ListItem values. It then hands them to LoaderUtil.CreateList together with all
 * converted settings, the base Width and Height, and the parsed selectable and flickable flags.
 */
using System;
using System.Xml;
using Talretec.Control;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Talretec.Frame.Manager;
using System.Windows;
using Talretec.Control.Utility;
using Talretec.Frame.Input;
using Talretec.Frame.Utility;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class ListLoader : UxXmlControlLoader
    {
        /// <summary>
        /// linkPages and the item size strings stay null unless the markup sets them, and they are
        /// passed on unconverted.
        /// </summary>
        private string linkPages = null;
        private string isImageList = "true";
        private string imageVisibility = "collapsed";
        private string textVisibility = "collapsed";
        private string itemWidth = null;
        private string itemHeight = null;
        private string orientation = "horizontal";
        private string groupingStyle = "hidden";
        private string isSelectable = "false";
        private string isFlickable = "false";
        
        /// <summary>
        /// Parsed on every read, so it throws FormatException whenever isImageList is not true or
        /// false.
        /// </summary>
        public bool IsImageList
        {
            get { return Boolean.Parse(isImageList); }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Visible" or any other unknown text gives
        /// Collapsed, the same as the default.
        /// </summary>
        public Visibility ImageVisibility
        {
            get 
            { 
                switch (imageVisibility)
                {
                    case "collapsed" :
                        return Visibility.Collapsed;
                        
                    case "visible" :
                        return Visibility.Visible;
                        
                    case "hidden" :
                        return Visibility.Hidden;
                }
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Same mapping as ImageVisibility, applied to textVisibility.
        /// </summary>
        public Visibility TextVisibility
        {
            get { switch (textVisibility)
                {
                    case "collapsed" :
                        return Visibility.Collapsed;
                        
                    case "visible" :
                        return Visibility.Visible;
                        
                    case "hidden" :
                        return Visibility.Hidden;
                }
                return Visibility.Collapsed;
            }
        }

        public string ItemHeight
        {
            get { return itemHeight; }
        }

        public string ItemWidth
        {
            get { return itemWidth; }
        }

        /// <summary>
        /// Only the exact string "vertical" gives Vertical; everything else, "Vertical" included,
        /// is Horizontal.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                switch (orientation)
                {
                    case "vertical":
                        return Orientation.Vertical;

                    case "horizontal":
                    default:
                        return Orientation.Horizontal;
                }
            }
        }

        /// <summary>
        /// Unknown strings fall back to Hidden, the same result as the default "hidden".
        /// </summary>
        public GroupingStyle GroupingStyle
        {
            get
            {
                switch (groupingStyle)
                {
                    case "foldable":
                        return GroupingStyle.Foldable;

                    case "foldless":
                        return GroupingStyle.Foldless;

                    case "hidden":
                        return GroupingStyle.Hidden;

                    default:
                        return GroupingStyle.Hidden;
                }
            }
        }


        public ListLoader()
        {
            Type = UxXmlLoaderType.Control;
        }

        /// <summary>
        /// Each recognised name overwrites its field, so if a name comes twice the last value wins.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "linkPages")
            {
                linkPages = attribute.Value;
            }
            else if (attribute.Name == "isImageList")
            {
                isImageList = attribute.Value;
            }
            else if (attribute.Name == "imageVisibility")
            {
                imageVisibility = attribute.Value;
            }
            else if (attribute.Name == "textVisibility")
            {
                textVisibility = attribute.Value;
            }
            else if (attribute.Name == "itemWidth")
            {
                itemWidth = attribute.Value;
            }
            else if (attribute.Name == "itemHeight")
            {
                itemHeight = attribute.Value;
            }
            else if (attribute.Name == "orientation")
            {
                orientation = attribute.Value;
            }
            else if (attribute.Name == "groupingStyle")
            {
                groupingStyle = attribute.Value;
            }
            else if (attribute.Name == "isSelectable")
            {
                isSelectable = attribute.Value;
            }
            else if (attribute.Name == "isFlickable")
            {
                isFlickable = attribute.Value;
            }
            return base.LoadAttribute(attribute);
        }
        public override object Create()
        {
            // The items are gathered before the list control exists, because CreateList takes the
            // finished collection.
            ObservableCollection<ListItem> listItems = new ObservableCollection<ListItem>();

            foreach (ControlLoader loader in this.LoaderList)
            {
                object o = loader.Create();

                // Only null results are skipped. A non-null result that is not a ListItem becomes
                // null through the as cast and is still added.
                if (o != null)
                {
                    listItems.Add(o as ListItem);
                }
            }

            // Width and Height here are the base loader's strings, not itemWidth and itemHeight.
            // isSelectable and isFlickable are parsed only now, so bad text throws at Create.
            Element = LoaderUtil.CreateList(Command, linkPages, listItems, IsImageList, ImageVisibility, TextVisibility,
                            ItemWidth, ItemHeight, Orientation, GroupingStyle, Width, Height, 
                            Boolean.Parse(isSelectable), Boolean.Parse(isFlickable));
            return base.Create();
        }
    }
}
