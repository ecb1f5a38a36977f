/*
 * Turns shortcut text into a ShortcutGesture for WPF input. ConvertFrom splits the text on commas:
 * one part is parsed as a single chord such as "Ctrl+Shift+S", and several parts as a key sequence
 * such as "Ctrl+K,C" that is pressed in order. Tokens are split on '+'. The exact names Ctrl,
 * Shift, Alt and Windows become modifier flags, and every other token goes through WPF's
 * KeyConverter. Malformed text raises ArgumentException, and errors from the WPF converters reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Input;

namespace Talretec.Frame.Input
{
    public class ShortcutConverter : TypeConverter
    {
        private readonly KeyConverter keyConverter = new KeyConverter();
        private readonly ModifierKeysConverter modifierKeysConverter = new ModifierKeysConverter();

        /// <summary>
        /// Matching is exact and case-sensitive, so "ctrl" or "Control" is not treated as a
        /// modifier and is handed to KeyConverter instead.
        /// </summary>
        private bool IsModifierKeys(string key)
        {
            if (("Ctrl" == key) || ("Shift" == key) || ("Alt" == key) || ("Windows" == key))
            {
                return true;
            }

            return false;
        }

        private object SingleShortcutConvert(string shortCut)
        {
            string[] splitKeys = shortCut.Split('+');

            ModifierKeys modifierKeys = ModifierKeys.None;
            List<Key> shortCutkeys = new List<Key>();

            for (int i = 0; i < splitKeys.Length; i++)
            {
                if (IsModifierKeys(splitKeys[i]))
                {
                    modifierKeys |= (ModifierKeys)modifierKeysConverter.ConvertFromString(splitKeys[i]);
                }
                else
                {
                    shortCutkeys.Add((Key)keyConverter.ConvertFromString(splitKeys[i]));
                }
            }

            // Modifiers must come first. "Ctrl+S" passes, while "S+Ctrl" collects the same flags
            // but fails here because its first token is a key.
            if ((modifierKeys != ModifierKeys.None) && !IsModifierKeys(splitKeys[0]))
            {
                throw new ArgumentException();
            }

            // Exactly one non-modifier key is allowed, so "Ctrl+Shift" (no key) and "Ctrl+A+B"
            // (two keys) are both rejected.
            if (shortCutkeys.Count != 1)
            {
                throw new ArgumentException();
            }

            return new ShortcutGesture(shortCutkeys[0], modifierKeys);
        }

        /// <summary>
        /// Only the first comma part is split on '+'. Later parts are read as single key names, and
        /// any part that is exactly a modifier name is skipped. For "Ctrl+K,C" this yields
        /// modifiers Control and keys [K, C]. At least one modifier is required in the first part,
        /// so "K,C" throws.
        /// </summary>
        private object MultiShortcutConvert(string[] shortCuts)
        {
            ModifierKeys modifierKeys = ModifierKeys.None;
            List<Key> shortCutkeys = new List<Key>();

            for (int i = 0; i < shortCuts.Length; i++)
            {
                if (i == 0)
                {
                    string[] splitKeys = shortCuts[0].Split('+');
                    foreach (string key in splitKeys)
                    {
                        if (IsModifierKeys(key))
                        {
                            modifierKeys |= (ModifierKeys)modifierKeysConverter.ConvertFromString(key);
                        }
                        else
                        {
                            shortCutkeys.Add((Key)keyConverter.ConvertFromString(key));
                        }
                    }
                }
                else if (!IsModifierKeys(shortCuts[i]))
                {
                    shortCutkeys.Add((Key)keyConverter.ConvertFromString(shortCuts[i]));
                }
            }

            if (modifierKeys == ModifierKeys.None)
            {
                throw new ArgumentException();
            }

            return new ShortcutGesture(shortCutkeys, modifierKeys);
        }

        /// <summary>
        /// Only string input is accepted, which ConvertFrom relies on when it reads the value as a
        /// string.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }

            return false;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string[] splitShortCuts = (value as string).Split(',');
            if (splitShortCuts.Length == 0)
            {
                throw new ArgumentException();
            }

            if (splitShortCuts.Length == 1)
            {
                return SingleShortcutConvert(splitShortCuts[0]);
            }
            else
            {
                return MultiShortcutConvert(splitShortCuts);
            }
        }
    }
}
