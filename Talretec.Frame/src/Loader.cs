/*
 * Turns UI description XML into loader objects, shared registries and finally a WPF window. Load
 * pairs a path with a fresh MainWindowLoader and calls LoadXmlFile, which parses the file and
 * hands the accepted root element to that loader. LoadXmlNode dispatches one element by its name.
 * It creates the matching loader and calls its LoadElement. It then registers the loader in a
 * singleton manager, appends it to the parent ControlLoader's LoaderList, or keeps it nowhere and
 * relies on its side effects. A false return tells the caller the step failed, and parsing
 * exceptions propagate unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Xml;
using Talretec.Frame.Manager;
using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame
{
    /// <summary>
    /// Keeps no state of its own; everything produced by loading lives in the loaders and in the
    /// singleton managers the dispatcher writes to.
    /// </summary>
    public static class Loader
    {
        /// <summary>
        /// Parses the file at path and gives its root element to loader. Returns false when the
        /// file does not exist, when the root name is not an accepted kind, or when
        /// loader.LoadElement reports failure.
        /// </summary>
        public static bool LoadXmlFile(string path, XmlLoader loader)
        {
            // A missing file is reported as false instead of letting XmlReader.Create throw.
            if (!File.Exists(path))
            {
                return false;
            }

            XmlReaderSettings settings = new XmlReaderSettings();
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            // Whitespace-only text and comments are dropped while reading, so the child nodes the
            // loaders walk contain no formatting or comment nodes between elements.
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            // The using block closes the file on every path out of it, including the early returns
            // and exceptions. A malformed file makes document.Load throw an XmlException rather
            // than return false.
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                XmlDocument document = new XmlDocument();
                document.Load(reader);
                if (document.DocumentElement.NodeType != XmlNodeType.Element)
                {
                    return false;
                }
                
                // The root name only decides whether the file is accepted; it does not choose the
                // loader. A file whose root is, say, Commands still goes to whatever loader the
                // caller supplied.
                switch (document.DocumentElement.Name)
                {
                    // Names such as Command, Grid or Button are valid inside a file but are not
                    // accepted as a file's root.
                    case "Window":
                    case "MenuBar":
                    case "ToolBar":
                    case "ToolBox":
                    case "StatusBar":
                    case "Workspace":
                    case "Pages":
                    case "Commands":
                    case "Shortcuts":
                    case "SpecialCommands":
                    case "CommandImages":
                    case "Resources":
                    case "TwoPartButton":
                    case "ComboButton":
                    case "List":
                    case "Combo":
                    case "Spin":
                    case "Tab":
                    case "TitleBar":
                    case "TitleBarGrid":
                    case "AppBar":
                    case "Toast":
                        // Only the loader's verdict on the whole root is checked here; what
                        // happens to the children is left to that loader.
                        if (!loader.LoadElement(document.DocumentElement))
                        {
                            return false;
                        }
                        break;
                    // Any other root name fails without touching the loader, and the match is
                    // case-sensitive, so "window" is rejected.
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the loader type for node's name, fills it from node, then stores it according to
        /// its kind. Returns false for an unknown name or a duplicate registry key. Whatever
        /// LoadElement returns is not looked at here.
        /// </summary>
        public static bool LoadXmlNode(XmlNode node, XmlLoader parent)
        {
            // parent is used only by the control cases; the registry cases ignore it.
            switch (node.Name)
            {
                // Container case: the loader is created and filled but kept nowhere, so anything
                // lasting from it must happen inside its LoadElement.
                case "Commands":
                    {
                        CommandsLoader loader = new CommandsLoader();
                        loader.LoadElement(node);
                    }
                    break;
                // Each Command is registered in the CommandsManager singleton under its Name, the
                // key CommandsManager's lookups use.
                case "Command":
                    {
                        CommandLoader loader = new CommandLoader();
                        loader.LoadElement(node);
                        // The key comes from the loaded element, so this check can only run after
                        // LoadElement. On a clash the first registration is kept and the new
                        // loader is dropped. For example, two Command elements named Open leave
                        // the first in place and return false for the second.
                        if (CommandsManager.Instance.Commands.ContainsKey(loader.Name))
                        {
                            return false;
                        }
                        // The loader object itself is stored, so later readers of Commands see the
                        // Caption, Tooltip, AccessKey and Actor values that LoadElement set.
                        CommandsManager.Instance.Commands.Add(loader.Name, loader);
                    }
                    break;
                // Same pattern as Commands: filled for its side effects only.
                case "Shortcuts":
                    {
                        ShortcutsLoader loader = new ShortcutsLoader();
                        loader.LoadElement(node);
                    }
                    break;
                // Shortcuts are keyed by the command they target, not by a name. Only one Shortcut
                // element per command can be registered, and a second one for the same command
                // returns false.
                case "Shortcut":
                    {
                        ShortcutLoader loader = new ShortcutLoader();
                        loader.LoadElement(node);
                        if (ShortcutsManager.Instance.Shortcuts.ContainsKey(loader.Command))
                        {
                            return false;
                        }
                        ShortcutsManager.Instance.Shortcuts.Add(loader.Command, loader);
                    }
                    break;
                case "SpecialCommands":
                    {
                        SpecialCommandsLoader loader = new SpecialCommandsLoader();
                        loader.LoadElement(node);
                    }
                    break;
                // Keyed by Command, like Shortcut, in the SpecialCommandsManager registry;
                // duplicates are refused the same way.
                case "SpecialCommand":
                    {
                        SpecialCommandLoader loader = new SpecialCommandLoader();
                        loader.LoadElement(node);
                        if (SpecialCommandsManager.Instance.SpecialCommands.ContainsKey(loader.Command))
                        {
                            return false;
                        }
                        SpecialCommandsManager.Instance.SpecialCommands.Add(loader.Command, loader);
                    }
                    break;
                case "CommandImages":
                    {
                        CommandImagesLoader loader = new CommandImagesLoader();
                        loader.LoadElement(node);
                    }
                    break;
                // Images are likewise keyed by command, so each command can have at most one
                // CommandImage.
                case "CommandImage":
                    {
                        CommandImageLoader loader = new CommandImageLoader();
                        loader.LoadElement(node);
                        if (CommandImagesManager.Instance.CommandImages.ContainsKey(loader.Command))
                        {
                            return false;
                        }
                        CommandImagesManager.Instance.CommandImages.Add(loader.Command, loader);
                    }
                    break;
                // Another container whose loader is not kept here.
                case "Resources":
                    {
                        ResourcesLoader loader = new ResourcesLoader();
                        loader.LoadElement(node);
                    }
                    break;
                // Strings are keyed by Name in StringsManager, the table CommandsManager resolves
                // captions through. A repeated Name returns false and keeps the first text.
                case "String":
                    {
                        StringLoader loader = new StringLoader();
                        loader.LoadElement(node);
                        if (StringsManager.Instance.Strings.ContainsKey(loader.Name))
                        {
                            return false;
                        }
                        StringsManager.Instance.Strings.Add(loader.Name, loader);
                    }
                    break;
                // From here on, each element becomes part of the control tree. Its loader is
                // appended to parent's LoaderList, so parent must be a ControlLoader, and the list
                // keeps the order in which this method is called.
                case "MenuBar":
                    {
                        MenuBarLoader loader = new MenuBarLoader();
                        // The child is fully loaded before it is attached, so an exception inside
                        // LoadElement leaves parent's list unchanged.
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                // Item cases such as MenuItem attach to whatever parent is passed; the dispatcher
                // does not check that the parent is a matching container.
                case "MenuItem":
                    {
                        MenuItemLoader loader = new MenuItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ToolBox":
                    {
                        ToolBoxLoader loader = new ToolBoxLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ToolBoxPanel":
                    {
                        ToolBoxPanelLoader loader = new ToolBoxPanelLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                case "ToolBoxItem":
                    {
                        ToolBoxItemLoader loader = new ToolBoxItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ToolBar":
                    {
                        ToolBarLoader loader = new ToolBarLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                case "ToolBarItem":
                    {
                        ToolBarItemLoader loader = new ToolBarItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "StatusBar":
                    {
                        StatusBarLoader loader = new StatusBarLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "StatusBarItem":
                    {
                        StatusBarItemLoader loader = new StatusBarItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                case "Workspace":
                    {
                        WorkspaceLoader loader = new WorkspaceLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "WorkspaceItem":
                    {
                        WorkspaceItemLoader loader = new WorkspaceItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                // Grid, RowInfo and ColInfo are all stored as plain children in the same
                // LoaderList; nothing here separates layout definitions from controls.
                case "Grid":
                    {
                        GridLoader loader = new GridLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "RowInfo":
                    {
                        RowInfoLoader loader = new RowInfoLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                case "ColInfo":
                    {
                        ColInfoLoader loader = new ColInfoLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break; 
                case "Pages":
                    {
                        PagesLoader loader = new PagesLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Page":
                    {
                        PageLoader loader = new PageLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                   }
                    break;
                case "Label":
                    {
                        LabelLoader loader = new LabelLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Button":
                    {
                        ButtonLoader loader = new ButtonLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ToggleButton":
                    {
                        ToggleButtonLoader loader = new ToggleButtonLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                // Several names here, such as TwoPartButton, Combo, Tab and Toast, are also
                // accepted as file roots by LoadXmlFile; in this method they are ordinary
                // children.
                case "TwoPartButton":
                    {
                        TwoPartButtonLoader loader = new TwoPartButtonLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ComboButton":
                    {
                        ComboButtonLoader loader = new ComboButtonLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ButtonItem":
                    {
                        ButtonItemLoader loader = new ButtonItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Combo":
                    {
                        ComboLoader loader = new ComboLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                   }
                    break;
                case "ComboItem":
                    {
                        ComboItemLoader loader = new ComboItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Spin":
                    {
                        SpinLoader loader = new SpinLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ComboSpin":
                    {
                        ComboSpinLoader loader = new ComboSpinLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "VirtualizingList":
                    {
                        VirtualizingListLoader loader = new VirtualizingListLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "List":
                    {
                        ListLoader loader = new ListLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ListItem":
                    {
                        ListItemLoader loader = new ListItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Group":
                    {
                        GroupLoader loader = new GroupLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Check":
                    {
                        CheckLoader loader = new CheckLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Edit":
                    {
                        EditLoader loader = new EditLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Radio":
                    {
                        RadioLoader loader = new RadioLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Slider":
                    {
                        SliderLoader loader = new SliderLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Tab":
                    {
                        TabLoader loader = new TabLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "TabItem":
                    {
                        TabItemLoader loader = new TabItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Progress":
                    {
                        ProgressLoader loader = new ProgressLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Separator":
                    {
                        SeparatorLoader loader = new SeparatorLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "TextButton":
                    {
                        TextButtonLoader loader = new TextButtonLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "TitleBar":
                    {
                        TitleBarLoader loader = new TitleBarLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "TitleBarGrid":
                    {
                        TitleBarGridLoader loader = new TitleBarGridLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "AppBar":
                    {
                        AppBarLoader loader = new AppBarLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "AppBarSubPanel":
                    {
                        AppBarSubPanelLoader loader = new AppBarSubPanelLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Toast":
                    {
                        ToastLoader loader = new ToastLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ExtListBox":
                    {
                        ExtListBoxLoader loader = new ExtListBoxLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "PhotoListBox":
                    {
                        PhotoListBoxLoader loader = new PhotoListBoxLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "PhotoListBoxItem":
                    {
                        PhotoListBoxItemLoader loader = new PhotoListBoxItemLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "ToggleSwitch":
                    {
                        ToggleSwitchLoader loader = new ToggleSwitchLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                case "Image":
                    {
                        ImageLoader loader = new ImageLoader();
                        loader.LoadElement(node);
                        (parent as ControlLoader).LoaderList.Add(loader);
                    }
                    break;
                // Unknown names create nothing and return false. This includes Window, which
                // LoadXmlFile accepts as a root but which has no case here.
                default:
                    return false;
            }
            // True means the element was recognised and, for registry entries, that its key was
            // new.
            return true;
        }

        /// <summary>
        /// Builds the application window from a file. Returns the object produced by
        /// MainWindowLoader.Create when loading succeeds, or null when the file is missing, its
        /// root is not accepted, or the loader reports failure.
        /// </summary>
        public static Window Load(string path)
        {
            MainWindowLoader loader = new MainWindowLoader();
            // Create is reached only after the whole file has been loaded into the loader.
            if (LoadXmlFile(path, loader))
            {
                // If Create returns something other than a Window, the as-cast yields null rather
                // than an exception, so callers see the same null as for a load failure.
                Window window = loader.Create() as Window;
                return window;
            }
            
            return null;
        }
    }
}
