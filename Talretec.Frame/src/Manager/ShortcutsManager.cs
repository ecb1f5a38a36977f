/*
 * Holds one process-wide map from command name to the ShortcutLoader read from the shortcut XML,
 * and turns a command's key text into WPF gestures. A key string may list alternatives separated
 * by '/', and each one is parsed by ShortcutConverter. For "Ctrl+S/Ctrl+K,C", GetShortcut returns
 * two gestures: a chord and a two-key sequence.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Input;
using Talretec.Frame.UxXmlLoader;
using Talretec.Frame.Input;

namespace Talretec.Frame.Manager
{
    public sealed class ShortcutsManager
    {
        private static readonly ShortcutsManager instance = new ShortcutsManager();
        public static ShortcutsManager Instance
        {
            get { return instance; }
        }

        private Dictionary<string, ShortcutLoader> shortCuts = new Dictionary<string, ShortcutLoader>();
        public Dictionary<string, ShortcutLoader> Shortcuts
        {
            get{ return shortCuts;}
        }

        private ShortcutsManager() { }

        /// <summary>
        /// Unknown or null commands give an empty string rather than null.
        /// </summary>
        public string GetShortcutString(string command)
        {
            if (command == null || !Shortcuts.ContainsKey(command))
            {
                return "";
            }

            return Shortcuts[command].Key;
        }

        /// <summary>
        /// Returns null, not an empty collection, when the command is unknown or has no key text.
        /// Conversion errors from ShortcutConverter are not caught.
        /// </summary>
        public InputGestureCollection GetShortcut(string command)
        {
            if (command == null || !Instance.Shortcuts.ContainsKey(command))
                return null;

            string key = Instance.Shortcuts[command].Key;
            if (key == null || key == "")
                return null;

            InputGestureCollection gestureCollection = new InputGestureCollection();

            string[] keys = key.Split('/');

            foreach (string k in keys)
            {
                ShortcutGesture gesture = (ShortcutGesture)new ShortcutConverter().ConvertFrom(null, CultureInfo.CurrentCulture, k);
                gestureCollection.Add(gesture);
            }

            return gestureCollection;
        }
    }
}
