/*
 * Holds the registered command loaders in one process-wide dictionary and turns them into
 * captions, tooltips, access-key captions and WPF bindings. Loader.LoadXmlNode fills Commands; the
 * Get methods prefer text passed by the caller and resolve stored text through StringsManager.
 * BindCommand wraps a command that has an Actor in an ActorUICommand. It hooks the element's
 * change event or Executed to FrameManager handlers and adds the binding and any shortcuts to both
 * the element and FrameManager's MainWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Controls;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using Talretec.Frame.Input;
using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame.Manager
{
    /// <summary>
    /// The private constructor and static readonly field make Instance the only object of this
    /// type.
    /// </summary>
    public sealed class CommandsManager
    {
        private static readonly CommandsManager instance = new CommandsManager();
        public static CommandsManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Keyed by command Name; entries added through Loader.LoadXmlNode keep the first Command
        /// element seen for each name.
        /// </summary>
        Dictionary<string, CommandLoader> commands = new Dictionary<string, CommandLoader>();
        public Dictionary<string, CommandLoader> Commands
        {
            get
            {
                return commands;
            }
        }

        private CommandsManager()
        {
        }

        /// <summary>
        /// A non-empty caption wins and is resolved through StringsManager; otherwise the
        /// registered command's Caption is resolved; null when neither is usable. For example,
        /// GetCaption("Open", "") uses the Open command's Caption.
        /// </summary>
        public string GetCaption(string command, string caption)
        {
            if (caption != null && caption != "")
            {
                return StringsManager.Instance.GetResourceString(caption);
            }

            if (command != null && command != "" && Instance.Commands.ContainsKey(command))
            {
                CommandLoader loader = Instance.Commands[command];
                return StringsManager.Instance.GetResourceString(loader.Caption);
            }

            return null;
        }

        /// <summary>
        /// Same priority as GetCaption, but the fallback is the command's Tooltip, and a non-empty
        /// second argument replaces it entirely.
        /// </summary>
        public string GetTooltipString(string command, string caption)
        {
            if (caption != null && caption != "")
            {
                return StringsManager.Instance.GetResourceString(caption);
            }

            if (command != null && command != "" && Instance.Commands.ContainsKey(command))
            {
                CommandLoader loader = Instance.Commands[command];
                return StringsManager.Instance.GetResourceString(loader.Tooltip);
            }

            return null;
        }

        /// <summary>
        /// Appends a WPF access-key marker "(_X)", where X is accessKey or else the command's
        /// AccessKey. For example, caption "File" with accessKey "F" gives "File(_F)".
        /// </summary>
        public string GetMnemonicCaption(string command, string caption, string accessKey)
        {
            bool exist = false;
            if (command != null && command != "")
            {
                exist = Instance.Commands.ContainsKey(command);
            }

            // An explicit caption is used as given, without the StringsManager lookup that
            // GetCaption applies.
            if (caption != null && caption != "")
            {
                StringBuilder builder = new StringBuilder(caption);
                if (accessKey != null && accessKey != "")
                {
                    builder.Append("(_" + accessKey + ")");
                }
                else if (exist == true && Instance.Commands[command].AccessKey != null && Instance.Commands[command].AccessKey != "")
                {
                    builder.Append("(_" + Instance.Commands[command].AccessKey + ")");
                }
                return builder.ToString();
            }

            // With no caption, the command's Caption is resolved first and the marker is appended
            // to the resolved text.
            if (exist == true)
            {
                StringBuilder builder = new StringBuilder(StringsManager.Instance.GetResourceString(Instance.Commands[command].Caption));
                if (accessKey != null && accessKey != "")
                {
                    builder.Append("(_" + accessKey + ")");
                }
                else if (exist == true && Instance.Commands[command].AccessKey != null && Instance.Commands[command].AccessKey != "")
                {
                    builder.Append("(_" + Instance.Commands[command].AccessKey + ")");
                }
                return builder.ToString();
            }

            // Unlike GetCaption, this returns an empty string rather than null when nothing is
            // found.
            return "";
        }

        /// <summary>
        /// Returns null and binds nothing when the command is unknown or has no Actor; otherwise it
        /// returns the new ActorUICommand wired to element.
        /// </summary>
        public ActorUICommand BindCommand(string command, UIElement element, Type type)
        {
            if (command == null || command == "" || !Instance.Commands.ContainsKey(command))
            {
                return null;
            }

            if (Instance.Commands[command].Actor == null || Instance.Commands[command].Actor == "")
            {
                return null;
            }

            ActorUICommand Command = new ActorUICommand(element, StringsManager.Instance.GetResourceString(Instance.Commands[command].Caption), Instance.Commands[command].Name, type);

            // Value controls are wired through change events rather than Executed.
            // Talretec.Control.Slider uses its Click event instead of ValueChanged.
            if (element is System.Windows.Controls.Primitives.RangeBase)
            {
                CommandBinding cb = new CommandBinding(Command);
                if (element is Talretec.Control.Slider)
                {
                    (element as Talretec.Control.Slider).Click += new RoutedEventHandler(FrameManager.Clicked);
                }
                else
                {
                    (element as System.Windows.Controls.Primitives.RangeBase).ValueChanged += new RoutedPropertyChangedEventHandler<double>(FrameManager.ValueChanged);
                }
                (element as System.Windows.Controls.Primitives.RangeBase).CommandBindings.Add(cb);
                // The same binding object goes to the element and to the main window, so
                // FrameManager.Instance.MainWindow must be set before any command is bound.
                FrameManager.Instance.MainWindow.CommandBindings.Add(cb);
            }
            else if (element is Talretec.Control.ListBox)
            {
                // This branch is tested before the Selector branch. If this ListBox is also a
                // Selector, it gets a CollectionChanged hook on its items source as well as
                // SelectionChanged.
                CommandBinding cb = new CommandBinding(Command);
                (element as Talretec.Control.ListBox).SelectionChanged += new SelectionChangedEventHandler(FrameManager.SelectionChanged);
                (element as Talretec.Control.ListBox).GetItemsSource().CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(FrameManager.CollectionChanged);
                (element as Talretec.Control.ListBox).CommandBindings.Add(cb);
                FrameManager.Instance.MainWindow.CommandBindings.Add(cb);
            }
            else if (element is System.Windows.Controls.Primitives.Selector)
            {
                CommandBinding cb = new CommandBinding(Command);
                (element as System.Windows.Controls.Primitives.Selector).SelectionChanged += new SelectionChangedEventHandler(FrameManager.SelectionChanged);
                (element as System.Windows.Controls.Primitives.Selector).CommandBindings.Add(cb);
                FrameManager.Instance.MainWindow.CommandBindings.Add(cb);
            }
            else if (element is System.Windows.Controls.Primitives.TextBoxBase)
            {
                CommandBinding cb = new CommandBinding(Command);
                (element as System.Windows.Controls.Primitives.TextBoxBase).TextChanged += new TextChangedEventHandler(FrameManager.TextChanged);
                (element as System.Windows.Controls.Primitives.TextBoxBase).CommandBindings.Add(cb);
                FrameManager.Instance.MainWindow.CommandBindings.Add(cb);
            }
            else
            {
                // Only this fallback branch attaches an Executed handler; the branches above route
                // through their change events instead.
                CommandBinding cb = new CommandBinding(Command);
                cb.Executed += new ExecutedRoutedEventHandler(FrameManager.CommandExecuted);
                element.CommandBindings.Add(cb);
                FrameManager.Instance.MainWindow.CommandBindings.Add(cb);
            }

            // Each gesture becomes one InputBinding, added to both the element and the main
            // window; the foreach casts every item to ShortcutGesture.
            InputGestureCollection collection = ShortcutsManager.Instance.GetShortcut(command);
            if (collection != null)
            {
                foreach (ShortcutGesture gesture in collection)
                {
                    InputBinding ib = new InputBinding(Command, gesture);
                    element.InputBindings.Add(ib);
                    FrameManager.Instance.MainWindow.InputBindings.Add(ib);
                }
            }
            return Command;
        }
    }
}
