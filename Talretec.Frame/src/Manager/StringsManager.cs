/*
 * Resolves string IDs through a singleton dictionary of StringLoader entries. It first looks up
 * the ID as given, then looks up a key taken from a brace-wrapped "Resource " reference.
 */
using System;
using System.Collections.Generic;
using Talretec.Frame.UxXmlLoader;

namespace Talretec.Frame.Manager
{
    public sealed class StringsManager
    {
        private static readonly StringsManager instance = new StringsManager();

        public static StringsManager Instance
        {
            get { return instance; }
        }

        private Dictionary<string, StringLoader> strings = new Dictionary<string, StringLoader>();
        public Dictionary<string, StringLoader> Strings
        {
            get { return strings; }
        }

        private StringsManager()
        {
        }

        public string GetResourceString(string idsName)
        {
            // A null ID returns null before any dictionary lookup.
            if (idsName == null && idsName != "")
                return null;

            if (Instance.Strings.ContainsKey(idsName))
            {
                return Instance.Strings[idsName].Value;
            }

            // Trace: "{Resource Ok}" loses every leading and trailing brace of either kind, giving
            // "Resource Ok". The marker is then found at 0, and removing its 9 characters leaves
            // the key "Ok".
            string tempStr = idsName.TrimStart('{', '}');
            tempStr = tempStr.TrimEnd('{', '}');

            int pos = tempStr.IndexOf("Resource ");
            // An ID that is not in the dictionary and has no marker is returned unchanged, so
            // plain text passes through.
            if (pos == -1)
                return idsName;

            tempStr = tempStr.Remove(pos, 9);

            if (Instance.Strings.ContainsKey(tempStr))
            {
                return Instance.Strings[tempStr].Value;
            }

            // A marker whose key is not in the dictionary yields an empty string, not the ID.
            return string.Empty;
        }
    }
}
