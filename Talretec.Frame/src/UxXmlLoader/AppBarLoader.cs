/*
 * Turns an app-bar element of the UI markup into a Talretec AppBar control and the sub-panels it
 * holds. LoadAttribute runs once per XML attribute and copies each recognised value into a string
 * field, passing every attribute on to the base loader as well. A source attribute also loads a
 * further markup file into this same loader. Create runs afterwards: it builds the control from
 * the stored strings, wraps its children in a Grid, and turns each AppBarSubPanel child to open
 * away from the docked edge. AppBarSubPanelLoader follows the same attribute-then-Create order for
 * one panel, whose Content ends up as its last UI child.
 */
using System;
using System.Xml;
using System.Windows;
using Talretec.Control;
using Talretec.Frame.Utility;
using Talretec.Frame.Manager;
using Talretec.Control.Utility;
using Talretec.Frame.Input;
using Talretec.Frame.Core;
using System.Windows.Controls;

namespace Talretec.Frame.UxXmlLoader
{
    public sealed class AppBarLoader : ControlLoader
    {
        /// <summary>
        /// Relative path of a further markup file, appended to the current theme's UX XML directory
        /// path when it is read.
        /// </summary>
        private string source;
        /// <summary>
        /// Flag and size values stay as raw attribute strings and go unparsed to
        /// LoaderUtil.CreateAppBar; these defaults apply when the markup leaves the attribute out.
        /// </summary>
        private string isOpen = "true";
        private string isOverlapped = "true";
        private string name = "";
        /// <summary>
        /// Default "bottom". Create picks the sub-panel direction from the built control's
        /// DockType, not from this string.
        /// </summary>
        private string dockType = "bottom";
        /// <summary>
        /// Empty means the attribute was not given.
        /// </summary>
        private string width = System.String.Empty;
        private string height = System.String.Empty;
        private string backgroundSource = System.String.Empty;

        /// <summary>
        /// Returns the dock text as written in markup, or the "bottom" default, not a parsed Dock
        /// value.
        /// </summary>
        public string DockType
        {
            get { return this.dockType; }
        }

        public AppBarLoader()
        {
            Type = UxXmlLoaderType.Container;
        }

        /// <summary>
        /// Called for each attribute of the element. Names not listed here are only seen by the
        /// base loader, and the base result is always returned, so this override never changes
        /// success or failure.
        /// </summary>
        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "source")
            {
                source = attribute.Value;
                // The file is loaded with this loader as its target. The path is a plain string
                // concatenation, so a separator has to come from DirectoryPath or from source
                // itself.
                Loader.LoadXmlFile(ThemeManager.Current.UxXml.DirectoryPath + source, this);
            }
            else if (attribute.Name == "name")
            {
                name = attribute.Value;
            }
            else if (attribute.Name == "isOpen")
            {
                isOpen = attribute.Value;
            }
            else if (attribute.Name == "dockType")
            {
                dockType = attribute.Value;
            }
            else if (attribute.Name == "width")
            {
                width = attribute.Value;
            }
            else if (attribute.Name == "height")
            {
                height = attribute.Value;
            }
            else if (attribute.Name == "isOverlapped")
            {
                isOverlapped = attribute.Value;
            }
            else if (attribute.Name == "backgroundSource")
            {
                backgroundSource = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        /// <summary>
        /// Reads the stored strings, so it belongs after all attributes are loaded. It creates
        /// every child loader in LoaderList order and adds each UIElement result to the Grid; other
        /// results are dropped. The value handed back is whatever base.Create() returns.
        /// </summary>
        public override object Create()
        {
            Element = LoaderUtil.CreateAppBar(name, dockType, isOpen, width, height, isOverlapped, backgroundSource);

            // The rest of Create relies on CreateAppBar having produced an AppBar.
            Talretec.Control.AppBar appbar = Element as Talretec.Control.AppBar;

            // The Grid has no row or column definitions, so all children share its single cell and
            // overlap in the order they are added.
            Grid grid = new Grid();
            grid.MouseUp += new System.Windows.Input.MouseButtonEventHandler(grid_MouseUp);

            appbar.Content = grid;

            object loaderObject;

            foreach (ControlLoader loader in this.LoaderList)
            {
                loaderObject = loader.Create();

                if (loaderObject is System.Windows.UIElement)
                {
                    if (loaderObject is AppBarSubPanel)
                    {
                        AppBarSubPanel subPanel = loaderObject as AppBarSubPanel;

                        // Direction comes from the parsed Dock on the control: a top bar opens
                        // panels downward, a bottom bar upward. For Left or Right the panel keeps
                        // whatever Direction it already had.
                        if ((Element as AppBar).DockType == System.Windows.Controls.Dock.Top)
                        {
                            subPanel.Direction = AppBarSubPanel.DirectionType.Down;
                        }
                        else if ((Element as AppBar).DockType == System.Windows.Controls.Dock.Bottom)
                        {
                            subPanel.Direction = AppBarSubPanel.DirectionType.Up;
                        }
                    }

                    ((Grid)appbar.Content).Children.Add(loaderObject as System.Windows.UIElement);
                }
            }

            return base.Create();
        }

        // AppBar에서 외부 클릭 이벤트 중 발생시키지 않아서
        // grid로 AppBar를 감싸서 자체적으로 이벤트 처리 하도록 함.
        void grid_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Marking the event handled stops this MouseUp from bubbling beyond the app bar.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Reads only name and isOpen from markup; the Direction property just holds a value for
    /// callers.
    /// </summary>
    public sealed class AppBarSubPanelLoader : ControlLoader
    {
        private string isOpen = "true";
        private string name = "";
        private AppBarSubPanel.DirectionType direction;

        public string Name
        {
            get { return name; }
        }

        public string IsOpen
        {
            get { return isOpen; }
        }

        public AppBarSubPanel.DirectionType Direction { get { return direction; } set { direction = value; } }

        public AppBarSubPanelLoader()
        {
            Type = UxXmlLoaderType.Container;
        }

        protected override bool LoadAttribute(XmlAttribute attribute)
        {
            if (attribute.Name == "name")
            {
                name = attribute.Value;
            }
            else if (attribute.Name == "isOpen")
            {
                isOpen = attribute.Value;
            }

            return base.LoadAttribute(attribute);
        }

        /// <summary>
        /// Creates the panel and applies the name and parsed isOpen flag, then creates each child
        /// loader. Every UIElement result replaces Content, so only the last one remains.
        /// </summary>
        public override object Create()
        {
            Element = LoaderUtil.CreateAppBarSubPanel();

            AppBarSubPanel subPanel = Element as AppBarSubPanel;

            subPanel.Name = name;
            // Boolean.Parse accepts only "true" or "false", in any letter case and with
            // surrounding spaces. Any other isOpen text throws FormatException here, at Create,
            // not when the attribute was loaded.
            subPanel.IsOpen = Boolean.Parse(isOpen);

            object loaderObject;

            foreach (ControlLoader loader in this.LoaderList)
            {
                loaderObject = loader.Create();

                if (loaderObject is System.Windows.UIElement)
                {
                    ((AppBarSubPanel)Element).Content = loaderObject;
                }
            }

            return base.Create();
        }
    }
}
