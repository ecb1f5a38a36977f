/*
 * Implements a KeyGesture that matches either one key chord or a sequence of keys pressed one
 * after another. In sequence mode the gesture keeps its progress in the current field between
 * calls to Matches, so one instance follows one sequence across key events. Any unexpected key
 * resets progress to the start. Single-key gestures defer entirely to KeyGesture.Matches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Talretec.Frame.Input
{
    class ShortcutGesture : KeyGesture
    {
        /// <summary>
        /// Set only by the sequence constructors. It stays null for single-key gestures, so Keys
        /// returns null for them.
        /// </summary>
        private List<Key> shortCutkeys;
        private int current;
        private bool multiGesture;

        public ICollection<Key> Keys
        {
            get { return shortCutkeys; }
        }

        public ShortcutGesture(Key key)
            : this(key, ModifierKeys.None, String.Empty)
        {
        }

        public ShortcutGesture(Key key, ModifierKeys modifiers)
            : this(key, modifiers, String.Empty)
        {
        }

        public ShortcutGesture(Key key, ModifierKeys modifiers, string displayString)
            : base(key, modifiers, displayString)
        {
            multiGesture = false;
        }

        public ShortcutGesture(IEnumerable<Key> keys, ModifierKeys modifiers)
            : this(keys, modifiers, String.Empty)
        {
        }

        /// <summary>
        /// The base gesture gets Key.None because the keys to match live in shortCutkeys. Only the
        /// modifiers are kept by the base.
        /// </summary>
        public ShortcutGesture(IEnumerable<Key> keys, ModifierKeys modifiers, string displayString)
            : base(Key.None, modifiers, displayString)
        {
            shortCutkeys = new List<Key>(keys);
            multiGesture = true;
        }

        private bool SingleShortcutMatches(object targetElement, InputEventArgs inputEventArgs)
        {
            if (base.Matches(targetElement, inputEventArgs))
            {
                return true;
            }

            return false;
        }

        private bool MultiShortcutMatches(object targetElement, InputEventArgs inputEventArgs)
        {
            KeyEventArgs keyEventArgs = inputEventArgs as KeyEventArgs;

            // Modifiers are checked only on the first key, and they must equal the held modifiers
            // exactly. Later keys in the sequence are compared by key alone.
            if (current == 0)
            {
                if (Modifiers != Keyboard.Modifiers)
                {
                    current = 0;
                    return false;
                }
            }

            // SystemKey is compared too, because while Alt is held WPF reports Key.System in Key
            // and the real key in SystemKey.
            if (shortCutkeys[current] != keyEventArgs.Key && shortCutkeys[current] != keyEventArgs.SystemKey)
            {
                current = 0;
                return false;
            }

            // Example with keys [K, C] and Control. Ctrl+K moves current to 1, marks the event
            // handled so it triggers nothing else, and returns false. C then makes current 2,
            // which equals the count, so progress resets and the gesture matches.
            current++;
            if (current != shortCutkeys.Count)
            {
                keyEventArgs.Handled = true;
                return false;
            }

            current = 0;
            return true;
        }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            KeyEventArgs keyEventArgs = inputEventArgs as KeyEventArgs;
            // Non-key input, and keys whose enum value is 0 or at least 172, reset any sequence in
            // progress and never match.
            if (keyEventArgs == null || (int)keyEventArgs.Key <= 0 || (int)keyEventArgs.Key >= 172)
            {
                current = 0;
                return false;
            }

            if (multiGesture)
            {
                return MultiShortcutMatches(targetElement, inputEventArgs);
            }

            return SingleShortcutMatches(targetElement, inputEventArgs);
        }
    }
}
