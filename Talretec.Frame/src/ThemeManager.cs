/*
 * Builds the theme list at startup, tracks which theme is current, and applies its skin through
 * SkinManager. The static constructor first scans the installed and user-defined folders, per
 * culture, for Shortcuts, CommandImages and UxXml subfolders. It then reads themes.xml, whose
 * Theme elements point to those entries by key and to a skin by Id, so the scan must finish first.
 * SetTheme switches to a stored theme. SetSkin changes the current theme's skin after copying a
 * stored theme into a new appended entry; isModifing and currentThemeIndex link these calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Talretec.Control;

namespace Talretec.Frame
{
    /// <summary>
    /// 파일 : ThemeManager.cs
	/// 목적 : Theme 관련 관리를 위한 매니저 이다.
    /// </summary>
    public static class ThemeManager
    {
        /// <summary>
        /// Skin, UxXml, CommandImage 에 대한 OnChagned 가 발생하지 않기 때문에 Theme 가 Current 일 때의 
        /// 스트링들을 조합한 문자열이다.
        /// </summary>
        private static string currentThemeString = "DramezaOffice";
        /// <summary>
        /// 단축키 정보 리스트
        /// </summary>
        private static List<PathXmlData> shortcutInfoList = new List<PathXmlData>();
        /// <summary>
        /// 명령어 이미지 정보 리스트
        /// </summary>
        private static List<PathXmlData> commandImageInfoList = new List<PathXmlData>();
        /// <summary>
        /// Ribbon 정보 리스트
        /// </summary>
        private static List<PathXmlData> uxXmlInfoList = new List<PathXmlData>();
        /// <summary>
        /// 테마 정보 리스트
        /// </summary>
        private static List<ThemeInfo> themeInfoList = new List<ThemeInfo>();
        /// <summary>
        /// Skin, Theme 이 변경되었는지의 여부
        /// </summary>
        private static bool isModifing = false;
        /// <summary>
        /// Theme 의 현재 인덱스
        /// </summary>
        private static int currentThemeIndex = 0;

        #region Property

        /// <summary>
        /// 현재 테마인 Theme 클래스
        /// </summary>
        public static ThemeInfo Current
        {
            get
            {
                // Returns null when the list is empty or the index is out of range. SetSkin and
                // SetTheme dereference Current, so they depend on the static constructor leaving
                // at least one theme in the list.
                if (isValidCurrentThemeIndex == true)
                {
                    return themeInfoList[currentThemeIndex];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 테마 정보 리스트
        /// </summary>
        public static List<ThemeInfo> ThemeInfoList
        {
            // Returns the live list, not a copy. SetSkin appends to it and themes are addressed by
            // index, so removing or reordering entries changes which theme currentThemeIndex
            // points at.
            get
            {
                return themeInfoList;
            }
        }

        /// <summary>
        /// 단축키 정보 리스트
        /// </summary>
        public static List<PathXmlData> ShortcutInfoList
        {
            get
            {
                return shortcutInfoList;
            }
        }

        /// <summary>
        /// 명령어 이미지 정보 리스트
        /// </summary>
        public static List<PathXmlData> CommandImageInfoList
        {
            get
            {
                return commandImageInfoList;
            }
        }

        /// <summary>
        /// 리본 정보 리스트
        /// </summary>
        public static List<PathXmlData> UxXmlInfoList
        {
            get
            {
                return uxXmlInfoList;
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// Theme 를 설정한다.
        /// </summary>
        /// <param name="themeIndex">테마 인덱스</param>
        public static void SetTheme(int themeIndex)
        {
            // An index outside 0..Count-1 is ignored silently, and the current theme and skin stay
            // as they were. Example: with three themes, SetTheme(3) does nothing.
            if (themeIndex >= 0 && themeIndex < ThemeInfoList.Count)
            {
                currentThemeIndex = themeIndex;

                // Applying a stored theme re-applies its skin and resets isModifing, so a later
                // SetSkin creates a copy instead of editing the stored theme.
                isModifing = false;

                SkinManager.SetSkin(Current.SkinIndex);
            }
        }

        /// <summary>
        /// 스킨을 설정한다.
        /// </summary>
        /// <param name="skinIndex">스킨 인덱스</param>
        public static void SetSkin(int skinIndex)
        {
            // An invalid skin index returns before anything is copied, so it never creates a
            // custom theme entry.
            if (skinIndex < 0 || skinIndex >= SkinManager.SkinInfoList.Count)
            {
                return;
            }

            // On the first skin change after a stored theme was applied, Current is copied, the
            // copy is appended, and it becomes current as the last element, so the skin set below
            // lands on the copy. Later calls find isModifing true and keep editing that same copy
            // instead of adding another.
            if (isModifing == false)
            {
                ThemeInfo newItem = new ThemeInfo(Current);
                newItem.Key = newItem + "m";
                // Every copy gets this same fixed display name, so copies made across several
                // SetTheme calls share one name.
                newItem.Name = "사용자 정의 테마";
                ThemeInfoList.Add(newItem);

                isModifing = true;

                currentThemeIndex = ThemeInfoList.Count - 1;
            }

            Current.SkinIndex = skinIndex;

            SkinManager.SetSkin(skinIndex);
        }
        #endregion

        #region Other

        /// <summary>
        /// Skin, UxXml, CommandImage 에 대한 OnChagned 가 발생하지 않기 때문에 Theme 가 Current 일 때의 
        /// 스트링들을 조합한 문자열을 내부 변수, 프로퍼티 형태로 외부에서 관리한다.
        /// </summary>
        public static string CurrentThemeString
        {
            get
            {
                return currentThemeString;
            }
            set
            {
                currentThemeString = value;
            }
        }

        /// <summary>
        /// 기본 생성자
        /// </summary>
        static ThemeManager()
        {
            // These three lists must be filled before initialize runs, because it resolves each
            // theme's Shortcut, CommandImage and UxXml attributes by key against them.
            initializeItem("Shortcuts", ShortcutInfoList);
            initializeItem("CommandImages", CommandImageInfoList);
            initializeItem("UxXml", UxXmlInfoList);

            initialize();

            currentThemeIndex = 0;

            // When no themes.xml yields a Theme element, one default ThemeInfo is created.
            // isModifing is set to true so SetSkin edits this theme in place instead of cloning
            // it.
            if (ThemeInfoList.Count == 0)
            {
                ThemeInfo item = new ThemeInfo();
                ThemeInfoList.Add(item);

                currentThemeIndex = 0;

                isModifing = true;
            }

            // The list is non-empty here and the index is 0, so Current is not null and the
            // starting theme's skin is applied when the class is first used.
            SkinManager.SetSkin(Current.SkinIndex);
        }

        /// <summary>
        /// 아이템의 초기화
        /// </summary>
        /// <param name="target">리스트</param>
        /// <param name="targetList">대상 리스트</param>
        private static void initializeItem(string target, List<PathXmlData> targetList)
        {
            // Scans four folders in this order: installed root with the current culture, installed
            // root with the default culture, user-defined root with the current culture, then
            // user-defined root with the default culture. Each path is a plain concatenation of
            // root, app folder, culture folder and target name.
            String[] folders = new String[2];
            folders[0] = PathManager.RootInstalledPath + PathManager.AppCurrentDirectory;
            folders[1] = PathManager.RootUserDefinedPath + PathManager.AppCurrentDirectory;
            for (int i = 0; i < 2; i++)
            {
                String[] cultures = new String[2];
                cultures[0] = PathManager.CultureCurrentDirectory;
                cultures[1] = PathManager.CultureDefaultDirectory;
                for (int j = 0; j < 2; j++)
                {
                    String targetFolderPath = folders[i] + cultures[j] + target;

                    if (Directory.Exists(targetFolderPath) == true)
                    {
                        // 모든 폴더에 대해 일단 내용물을 집어 넣자.
                        String[] subFolderPaths = Directory.GetDirectories(targetFolderPath);

                        foreach (String subFolderPath in subFolderPaths)
                        {
                            // A subfolder counts only if it holds an XML file named after the
                            // target, e.g. ...\Shortcuts\Basic\Shortcuts.xml for the target
                            // Shortcuts.
                            String configurationFilePath = subFolderPath + @"\" + target + ".xml";

                            if (File.Exists(configurationFilePath) == true)
                            {
                                PathXmlData item = new PathXmlData(configurationFilePath);

                                XmlTextReader reader =
                                    new XmlTextReader(configurationFilePath);
                                reader.XmlResolver = null;

                                try
                                {
                                    // Name and Description come from the first element named like
                                    // the target. Malformed XML is swallowed, so the entry is
                                    // still added under its folder name, with those values unset
                                    // if the error came first.
                                    reader.ReadToFollowing(target);

                                    item.Name = reader.GetAttribute("Name");
                                    item.Description = reader.GetAttribute("Description");
                                }
                                catch (XmlException)
                                {
                                }

                                DirectoryInfo subFolder = new DirectoryInfo(subFolderPath);
                                item.Key = subFolder.Name;

                                int hasIndex =
                                    targetList.FindIndex(delegate(PathXmlData listItem)
                                {
                                    return listItem.Key == item.Key;
                                });

                                // A later folder with the same key replaces the earlier entry at
                                // its existing position. Given the scan order, a user-defined
                                // folder overrides an installed one with the same name, and within
                                // one root a default-culture folder overrides a current-culture
                                // one.
                                if (hasIndex != -1)
                                {
                                    targetList[hasIndex] = item;
                                }
                                else
                                {
                                    targetList.Add(item);
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 초기화
        /// </summary>
        private static void initialize()
        {
            // Looks for themes.xml in a different order from initializeItem: user-defined root,
            // then installed root, for the current culture; then both again for the default
            // culture.
            String[] cultures = new String[2];
            cultures[0] = PathManager.CultureCurrentDirectory;
            cultures[1] = PathManager.CultureDefaultDirectory;
            for (int j = 0; j < 2; j++)
            {
                String[] folders = new String[2];
                folders[0] = PathManager.RootUserDefinedPath +
                    PathManager.AppCurrentDirectory;
                folders[1] = PathManager.RootInstalledPath +
                    PathManager.AppCurrentDirectory;

                for (int i = 0; i < 2; i++)
                {
                    String configurationFilePath = folders[i] + cultures[j] + "themes.xml";

                    if (File.Exists(configurationFilePath) == true)
                    {
                        XmlTextReader reader = new XmlTextReader(
                            configurationFilePath);
                        reader.XmlResolver = null;

                        try
                        {
                            // ReadStartElement throws XmlException when the root is not Themes.
                            // The catch below also stops reading on any later error and keeps the
                            // themes already added from this file.
                            reader.ReadStartElement("Themes");

                            while (reader.Read())
                            {
                                reader.MoveToContent();

                                if (reader.NodeType == XmlNodeType.Element &&
                                    reader.Name == "Theme")
                                {
                                    ThemeInfo item = new ThemeInfo();
                                    item.Key = reader.GetAttribute("Key");
                                    item.Name = reader.GetAttribute("Name");

                                    String skinKey = reader.GetAttribute("Skin");

                                    // The Skin attribute is matched against each SkinDefinition's
                                    // Id. If no skin matches, or the attribute is absent,
                                    // SkinIndex keeps the value a new ThemeInfo starts with.
                                    int index =
                                        SkinManager.SkinInfoList.FindIndex(delegate(SkinDefinition listItem)
                                    {
                                        return listItem.Id == skinKey;
                                    });

                                    if (index != -1)
                                    {
                                        item.SkinIndex = index;
                                    }

                                    String[] keys = new String[3] { "Shortcut", 
                                    "CommandImage", "UxXml"};
                                    List<PathXmlData>[] lists = new List<PathXmlData>[3] 
                                    {ShortcutInfoList, CommandImageInfoList, UxXmlInfoList};

                                    PathXmlData[] subItems = new PathXmlData[3];
                                    for (int k = 0; k < subItems.Length; k++)
                                    {
                                        // Each attribute is looked up by key in its matching list.
                                        // An unknown or absent key leaves that slot null, so a
                                        // theme's Shortcut, CommandImage or UxXml can be null.
                                        String attkey = reader.GetAttribute(keys[k]);

                                        PathXmlData subItem = lists[k].Find(delegate(PathXmlData listItem)
                                        {
                                            return listItem.Key == attkey;
                                        });

                                        if (subItem != null)
                                        {
                                            subItems[k] = subItem;
                                        }
                                    }

                                    item.Shortcut = subItems[0];
                                    item.CommandImage = subItems[1];
                                    item.UxXml = subItems[2];

                                    ThemeInfoList.Add(item);
                                }
                            }
                        }
                        catch (XmlException)
                        {
                        }

                        // Stops at the first file that produced any theme; a file that exists but
                        // yields none lets the search continue. Example: if the user-defined
                        // current-culture themes.xml holds two Theme elements, exactly those two
                        // are loaded and the installed file is never opened.
                        if (ThemeInfoList.Count > 0)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 현재 인덱스가 유효한지 판단한다.
        /// </summary>
        private static bool isValidCurrentThemeIndex
        {
            get
            {
                return currentThemeIndex >= 0 && currentThemeIndex < themeInfoList.Count;
            }
        }
        #endregion
    }
}
