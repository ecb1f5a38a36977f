using System;
using System.Collections.Generic;
using System.Windows;

namespace Talretec.Control
{
    /// <summary>
    /// One skin: a resource dictionary merged into the application resources. A skin without a
    /// Source is WPF's own look.
    /// </summary>
    public class SkinDefinition
    {
        /// <summary>
        /// The id that themes.xml names in its Skin attribute.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The resource dictionary of the skin (pack or file URI), or null.
        /// </summary>
        public Uri Source { get; set; }
    }

    /// <summary>
    /// The skins a theme can choose from. The list starts with the "Default" skin (WPF's look);
    /// a program may add its own before ThemeManager is first touched.
    /// </summary>
    public static class SkinManager
    {
        private static readonly List<SkinDefinition> skinInfoList = new List<SkinDefinition>
        {
            new SkinDefinition { Id = "Default" }
        };

        // The merged ResourceDictionary, held as object: ThemeManager reaches SkinManager on its
        // first use, and a field typed with a WPF type would make loading the class need
        // PresentationFramework even where no skin dictionary is used.
        private static object appliedSkin;

        public static List<SkinDefinition> SkinInfoList
        {
            get { return skinInfoList; }
        }

        /// <summary>
        /// Applies the skin at the index: its dictionary replaces the one merged by the previous
        /// call. An index outside the list is ignored.
        /// </summary>
        public static void SetSkin(int index)
        {
            if (index < 0 || index >= skinInfoList.Count)
            {
                return;
            }

            // Only a skin with a dictionary touches the application resources.
            if (skinInfoList[index].Source != null || appliedSkin != null)
            {
                apply(skinInfoList[index].Source);
            }
        }

        private static void apply(Uri source)
        {
            if (Application.Current == null)
            {
                return;
            }

            var dictionaries = Application.Current.Resources.MergedDictionaries;
            if (appliedSkin != null)
            {
                dictionaries.Remove((ResourceDictionary)appliedSkin);
                appliedSkin = null;
            }

            if (source != null)
            {
                ResourceDictionary skin = new ResourceDictionary { Source = source };
                dictionaries.Add(skin);
                appliedSkin = skin;
            }
        }
    }
}
